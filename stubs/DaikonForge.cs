// Stand-in for the Daikon Forge GUI controls, which can't be had here: what each shows is kept, nothing is drawn.
using UnityEngine;

public class dfControl : MonoBehaviour {
	public bool IsVisible = true;
}

public class dfLabel : dfControl {
	public string Text;
}

public class dfSprite : dfControl {
	public string SpriteName;
}

public class dfProgressBar : dfControl {
	public float Value;
}

public class dfButton : dfControl {
	public bool IsEnabled = true;
	
	public void Enable() {
		IsEnabled = true;
	}
	
	public void Disable() {
		IsEnabled = false;
	}
}

public class dfFontBase : MonoBehaviour {
}
