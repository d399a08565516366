// Stand-in for the iOS native plug-in's yes/no dialog: prints it and waits for the start's `dialog yes|no` answer.
using System;

public enum IOSDialogResult
{
    YES,
    NO
}

public class IOSDialog
{
    static IOSDialog _open;

    public event Action<IOSDialogResult> OnComplete;

    /// <summary>
    /// Prints the dialog; it becomes the open dialog until Answer closes it.
    /// </summary>
    public static IOSDialog Create(string title, string message)
    {
        Console.WriteLine("[dialog] " + title + ": " + message + " (answer: dialog yes|no)");
        _open = new IOSDialog();
        return _open;
    }

    /// <summary>
    /// Closes the open dialog with YES or NO and raises its OnComplete; false when none is open.
    /// </summary>
    public static bool Answer(bool yes)
    {
        IOSDialog dialog = _open;
        if (dialog == null)
            return false;
        _open = null;
        if (dialog.OnComplete != null)
            dialog.OnComplete(yes ? IOSDialogResult.YES : IOSDialogResult.NO);
        return true;
    }
}
