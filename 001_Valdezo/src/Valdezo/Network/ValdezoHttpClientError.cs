using URLClient;

namespace Valdezo.Network
{
	/// <summary>
	/// ValdezoHttpClientDataIøèðputÌáìtB[hANX
	/// </summary>
	public class ValdezoHttpClientError
	{
		//ÊMÌG[
		private URLClient.Error error = null;

		/// <summary>
		/// RXgN^
		/// </summary>
		public ValdezoHttpClientError()
		{
		}

		/// <summary>
		/// G[æ¾
		/// </summary>
		public URLClient.Error Error
		{
			get
			{
				return error;
			}
			set
			{
				error = value;
			}
		}

		/// <summary>
		/// G[Ìeæ¾
		/// </summary>
		/// <returns></returns>
		public long GetErrorCode()
		{
			// 0 means no transport error was recorded, for instance an HTTP error status without a
			// client error.
			if( error == null ) {
				return 0;
			}
			return error.Code;
		}


	}

}
