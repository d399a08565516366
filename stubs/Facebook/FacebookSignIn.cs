// Stand-in for a Facebook sign-in: asks on the console and waits for the start's `dialog yes|no` answer.
using System;

public static class FacebookSignIn
{
    static Action<bool> _pending;

    /// <summary>
    /// Prints the sign-in request; onResult gets the answer given through Answer.
    /// </summary>
    public static void LogIn(Action<bool> onResult)
    {
        _pending = onResult;
        Console.WriteLine("[facebook] sign in? (answer: dialog yes|no)");
    }

    /// <summary>
    /// Passes the answer to the waiting login; false when no login was waiting.
    /// </summary>
    public static bool Answer(bool yes)
    {
        Action<bool> pending = _pending;
        if (pending == null)
            return false;
        _pending = null;
        pending(yes);
        return true;
    }
}
