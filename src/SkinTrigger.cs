/*
 * When this trigger touches a collider tagged Skin, that item is treated as centered; a repeat
 * entry from the same collider is ignored.
 */
using UnityEngine;

public class SkinTrigger : MonoBehaviour {

    private Collider2D _oldCollider;

    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D == _oldCollider)
        {
            return;
        }
        _oldCollider = collider2D;
        
        if (collider2D.CompareTag("Skin"))
        {
            MonoSingleton<SkinManagerNGUI>.Instance.ManualCenterOnChildSkin(collider2D.gameObject);
        }
    }
}
