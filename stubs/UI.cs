// Stand-in for the UI kit: a button's enabled switch and a button's click sound switch. Engine.Click
// passes a click on to the scripts; a disabled button takes none.
using UnityEngine;

public class UIButton : MonoBehaviour {
    public bool isEnabled = true;
}

public class UIPlaySound : MonoBehaviour {
}
