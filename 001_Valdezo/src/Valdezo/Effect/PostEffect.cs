/*
 * Post effect kinds: None is 0, Dof is 1, and Buloom is set to 4.
 */
namespace Valdezo.Effect
{
	public enum PostEffect
	{
		None,
		Dof,
		Buloom = 4,
	}
}
