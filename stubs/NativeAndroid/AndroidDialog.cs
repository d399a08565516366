// Stand-in for the Android native plug-in's yes/no dialog: prints it and waits for the start's `dialog yes|no` answer.
using System;

public enum AndroidDialogResult
{
    YES,
    NO
}

public class AndroidDialog
{
    static AndroidDialog _open;

    public event Action<AndroidDialogResult> ActionComplete;

    /// <summary>
    /// Prints the dialog; it becomes the open dialog until Answer closes it.
    /// </summary>
    public static AndroidDialog Create(string title, string message)
    {
        Console.WriteLine("[dialog] " + title + ": " + message + " (answer: dialog yes|no)");
        _open = new AndroidDialog();
        return _open;
    }

    /// <summary>
    /// Closes the open dialog with YES or NO and raises its ActionComplete; false when none is open.
    /// </summary>
    public static bool Answer(bool yes)
    {
        AndroidDialog dialog = _open;
        if (dialog == null)
            return false;
        _open = null;
        if (dialog.ActionComplete != null)
            dialog.ActionComplete(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
        return true;
    }
}
