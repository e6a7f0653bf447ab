/*
 * Adds nothing to SwitchMenus and runs its purchase-gated menu switch.
 */
using UnityEngine;

public class SwitchBuckMenus : SwitchMenus {

}
