using System;
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Common
{
	/// <summary>
	/// A UITexture that loads its texture through TextureCacher, under the container key and in
	/// the image format set on it.
	/// </summary>
	public class UITextureCacher : UITexture
	{
		// Images this texture shows (set in the inspector or by the caller).
		[SerializeField]
		public Format format;

		// Key of the TextureCacher container the textures are cached under.
		[SerializeField]
		private string containerKey_ = "UITextureCacher";

		// Queue id of the last load, for StopLoad.
		private string loadQue_;

		public string ContainerKey_
		{
			get { return containerKey_; }
			set { containerKey_ = value; }
		}

		/// <summary>
		/// Loads the image of the given id. The two-id and the callback-first forms are in
		/// UITextureCacherExtension.
		/// </summary>
		public string LoadTexture(string id, Action<string> success = null, Action failed = null, TextureCacherLoadOption loadOption = null)
		{
			return LoadTextureByIds(success, failed, loadOption, id);
		}

		public string LoadTextureByIds(Action<string> loadEndCallback, Action loadFailedCallback, TextureCacherLoadOption loadOption, params string[] ids)
		{
			StopLoad();
			loadQue_ = Singleton<TextureCacher>.Instance.GetContainer(containerKey_)
				.LoadTexture(this, Point.zero, loadEndCallback, loadFailedCallback, format, loadOption, ids);
			return loadQue_;
		}

		/// <summary>
		/// Stops the load started last, if it is still running.
		/// </summary>
		public void StopLoad()
		{
			if (!string.IsNullOrEmpty(loadQue_))
			{
				TextureCacher.StopLoad(containerKey_, loadQue_);
				loadQue_ = null;
			}
		}
	}
}
