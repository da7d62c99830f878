using System;

namespace Valdezo.Common
{
	/// <summary>
	/// Ids that are unique within the run (TextureCacher's load queue keys).
	/// </summary>
	public static class UniqueId
	{
		public static string GenerateUniqueString()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
