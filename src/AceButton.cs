using UnityEngine;

/// <summary>
/// Sits on each UI button. The button's click calls OnClick, which raises buttonDown with the
/// button's object name as sender.
/// </summary>
public class AceButton : MonoBehaviour
{
    public static System.EventHandler buttonDown;

    public void OnClick()
    {
        if (buttonDown != null)
            buttonDown(gameObject.name, null);
    }
}
