/*
 * Blocks the menu back button while the loading mask is enabled. The flag is set before base setup
 * and cleared after base teardown.
 */
using System.Collections;

public class MenuLoadingMask : BasicLoadingMask {

    protected override void OnEnable () {		
		MenuEvents.instance.BackButtonDisabled = true;
		base.OnEnable ();
	}

    protected override IEnumerator Timer()
    {
        return base.Timer();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        MenuEvents.instance.BackButtonDisabled = false;
    }

}
