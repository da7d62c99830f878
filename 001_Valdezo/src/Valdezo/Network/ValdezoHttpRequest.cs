using URLClient;

namespace Valdezo.Network
{
	/// <summary>
	/// ÊMNGXg
	/// </summary>
	public class ValdezoHttpRequest
	{
		/// <summary>
		/// The initializer is overwritten by every constructor, so each instance starts from a new
		/// HTTPRequest.
		/// </summary>
		private URLClient.HTTPRequest httpRequest = new URLClient.HTTPRequest();
		private string destinationPath			  = null;
		private bool noRetryRequest				  = false;

		/// <summary>
		/// RXgN^
		/// </summary>
		public ValdezoHttpRequest()
		{
			httpRequest = new URLClient.HTTPRequest();
		}

		/// <summary>
		/// RXgN^
		/// </summary>
		/// <param name="url">URL</param>
		public ValdezoHttpRequest( string url )
		{
			httpRequest = new URLClient.HTTPRequest();
			httpRequest.SetURL( url );
		}

		/// <summary>
		/// í¡URLClient®ÌNGXgæ¾
		/// </summary>
		public URLClient.HTTPRequest HttpRequest
		{
			get
			{
				return httpRequest;
			}
		}

		/// <summary>
		/// URLæ¾
		/// </summary>
		/// <returns>URL</returns>
		public string GetUrl()
		{
			//àÆÌNGXg(srcÌnp)Ìæ¾
			return httpRequest.url.RawString;
		}

		/// <summary>
		/// URLZb^[
		/// ÊMpÌVKbhæ¼·üÜ¢
		/// </summary>
		/// <param name="url">URL</param>
		public void SetUrl( string url )
		{
			// The builder result is reassigned, in case SetURL returns a different request object
			// than the receiver.
			httpRequest = httpRequest.SetURL( url );
		}

		/// <summary>
		/// wb_[ÇÁ
		/// </summary>
		/// <param name="name">O</param>
		/// <param name="value"></param>
		public void SetHeader( string name, string value )
		{
			httpRequest = httpRequest.SetHeader( name, value );
		}

		/// <summary>
		/// NGXg`®ðÝè pOGXgp
		/// </summary>
		public void SetMethodGet()
		{
			httpRequest = httpRequest.Get();
		}

		/// <summary>
		/// NGXg`®ðÝè ÊíÍpXgp
		/// </summary>
		public void SetMethodPost()
		{
			httpRequest = httpRequest.Post();
		}

		/// <summary>
		/// àZb^[
		/// ÊíÍpXgÚ®Ì½ßÉgp
		/// </summary>
		/// <param name="content">àe</param>
		public void SetContentString( string content )
		{
			// Null is passed for the remaining two arguments, leaving their choice to URLClient.
			httpRequest = httpRequest.SetContentString( content, null, null );
		}

		/// <summary>
		/// DestinationPathZb^[
		/// _E[hÌæÝÉgp
		/// </summary>
		/// <param name="destinationPath">èæÌp</param>
		public void SetDestinationPath( string destinationPath )
		{
			// A non-null path makes the manager write the body to this file instead of memory.
			this.destinationPath = destinationPath;
		}

		/// <summary>
		/// DestinationPath擾
		/// _E[hÌæÝÉgp
		/// </summary>
		public string GetDestinationPath()
		{
			return destinationPath;
		}

		/// <summary>
		/// Âiú»¤j
		/// </summary>
		public void SetNoRetryRequest( bool noRetryRequest = true )
		{
			// With true, a failed request is dropped from the queue instead of staying at its head
			// for a retry.
			this.noRetryRequest = noRetryRequest;
		}

		/// <summary>
		/// AÌãï¹êÈOÌ³èÅð¬÷µ½çÈçÎæØèÌßæ¾
		/// </summary>
		public bool GetNoRetryRequest()
		{
			return noRetryRequest;
		}

	}

}
