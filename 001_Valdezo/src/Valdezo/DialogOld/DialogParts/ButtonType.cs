/*
 * Tells the decide button apart from the cancel button in dialog parts.
 */
namespace Valdezo.DialogOld.DialogParts
{
	public enum ButtonType
	{
		Decide,
		Cancel,
	}
}
