/*
 * On click, plays a light iOS haptic impact, but only when the saved haptic setting is 1 and both
 * this component and any UIButton are enabled.
 */
using UnityEngine;

public class ButtonHaptic : MonoBehaviour
{

    void OnClick()
    {
        if (canPlay && SavingData.GetData(SavingData.HOPTIC_EFFECT) == 1)
            iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
    }

    private bool canPlay
    {
        get
        {
            if (false == this.enabled)
                return false;

            var button = this.GetComponent<UIButton>();
            return null == button || button.isEnabled;
        }
    }
}
