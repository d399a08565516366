// Stand-in for the iOS haptic-feedback plug-in: prints the feedback type it would play.
using System;

public class iOSHapticFeedback
{
    public enum iOSFeedbackType
    {
        SelectionChange,
        ImpactLight,
        ImpactMedium,
        ImpactHeavy,
        Success,
        Warning,
        Failure
    }

    static readonly iOSHapticFeedback _instance = new iOSHapticFeedback();

    public static iOSHapticFeedback Instance
    {
        get { return _instance; }
    }

    public void Trigger(iOSFeedbackType feedbackType)
    {
        Console.WriteLine("[haptic] " + feedbackType);
    }
}
