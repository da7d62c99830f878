using System;
using Valdezo.Common;

/// <summary>
/// The load forms of UITextureCacher that take several ids. They are extension methods so that
/// a call such as LoadTexture(id, null, null, null) picks the one-id instance method.
/// </summary>
public static class UITextureCacherExtension
{
	public static string LoadTexture(this UITextureCacher texture, string id1, string id2, Action<string> loadEndCallback = null, TextureCacherLoadOption loadOption = null)
	{
		return texture.LoadTextureByIds(loadEndCallback, null, loadOption, id1, id2);
	}

	public static string LoadTexture(this UITextureCacher texture, Action<string> loadEndCallback, Action loadFailedCallback, params string[] ids)
	{
		return texture.LoadTextureByIds(loadEndCallback, loadFailedCallback, null, ids);
	}
}
