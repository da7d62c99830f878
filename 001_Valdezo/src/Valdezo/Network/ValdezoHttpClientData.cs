/*
 * Holds one queued HTTP job for ValdezoHttpClientManager: the request, optional progress, success
 * and error callbacks, and the response the manager attaches when the job starts. The manager
 * peeks the job, sets Response to a fresh ValdezoHttpResponse, and calls ProgressCallback with
 * that response each frame until the transfer ends. It then calls SuccessCallback or ErrorCallback
 * with the whole job. The copy constructor and the retry subclass build a new job from another
 * job's request and callbacks. Response is not copied, so it stays null until the manager runs the
 * new job.
 */
using URLClient;

namespace Valdezo.Network
{
	/// <summary>
	/// ValdezoHttpNetworkItem.HttpDataQueueÌf[^Ì`
	/// </summary>
	public class ValdezoHttpClientData
	{
		/// <summary>
		/// Re¹³ê­¶Ë[^
		/// </summary>

		// µ®ïÌ¯an[h
		public delegate void ValdezoHttpErrorDelegate( ValdezoHttpClientData httpData );
		public delegate void ValdezoHttpSuccessDelegate( ValdezoHttpClientData httpData );
		/// <summary>
		/// Progress receives only the response, while success and error receive the whole job, so
		/// those handlers can read Request and Response together.
		/// </summary>
		public delegate void ValdezoHttpProgressDelegate( ValdezoHttpResponse response );

		protected ValdezoHttpRequest			request			= null;
		protected ValdezoHttpProgressDelegate	progressCallback= null;
		protected ValdezoHttpSuccessDelegate	successCallback = null;
		protected ValdezoHttpErrorDelegate		errorCallback	= null;

		/// <summary>
		/// Stays null until the manager starts this job, so reading it earlier gives null.
		/// </summary>
		protected ValdezoHttpResponse			response		= null;

		/// <summary>
		/// RXgN^(ÊMIùµL)
		/// </summary>
		/// <param name="request">Ue­¢ÌÈé©Í¦K[rÅKXù</param>
		/// <param name="progressCallback">èú¬÷úC³LèAullÉÅ«é </param>
		/// <param name="successCallback">¬÷úANgÅKXÉsíêèÜ·Ì</param>
		/// <param name="errorCallback">G[úANgÅKXÉsíêèÜ·Ì</param>
		public ValdezoHttpClientData( ValdezoHttpRequest request, ValdezoHttpProgressDelegate progressCallback, ValdezoHttpSuccessDelegate successCallback, ValdezoHttpErrorDelegate errorCallback )
		{
			this.request		= request;
			this.progressCallback = progressCallback;
			this.successCallback = successCallback;
			this.errorCallback = errorCallback;
		}

		/// <summary>
		/// RXgN^(ÊMIùµL)
		/// </summary>
		/// <param name="httpData">åeíhttpDataðãÉh°é</param>
		public ValdezoHttpClientData( ValdezoHttpClientData httpData )
		{
			this.request		= httpData.Request;
			this.progressCallback = httpData.ProgressCallback;
			this.successCallback = httpData.SuccessCallback;
			this.errorCallback = httpData.ErrorCallback;
		}

		/// <summary>
		/// elbgÊMÌWxeBÍÚÖéÕðÐÁÊµÄ½×¥
		/// </summary>
		public ValdezoHttpRequest Request{
			get{
				return request;
			}
		}

		/// <summary>
		/// ÊMCxgzG[
		/// </summary>
		public ValdezoHttpProgressDelegate ProgressCallback
		{
			get
			{
				return progressCallback;
			}
		}

		/// <summary>
		/// ÊMIøCxgzG[
		/// </summary>
		public ValdezoHttpSuccessDelegate SuccessCallback
		{
			get
			{
				return successCallback;
			}
		}
		/// <summary>
		/// ÊMsCxgzG[
		/// </summary>
		public ValdezoHttpErrorDelegate ErrorCallback
		{
			get
			{
				return errorCallback;
			}
		}

		/// <summary>
		/// ÊMÊ
		/// </summary>
		public ValdezoHttpResponse Response
		{
			get
			{
				return response;
			}
			set
			{
				response = value;
			}
		}

	}
	/// <summary>
	/// ValdezoHttpClientDataÌ¢IøêÌ½ßÌGG[L»¸
	/// </summary>
	public class ValdezoHttpClientDataForRetry : ValdezoHttpClientData
	{
		/// <summary>
		/// Only stored and exposed here; it can be changed later through NeedUpdatingResponseId.
		/// </summary>
		private bool	needUpdatingResponseId	= false; //noResponseIdRetryÌ¼ßð®Ng é©tO
		public ValdezoHttpClientDataForRetry( ValdezoHttpClientData httpData, bool needUpdating )
			: base( httpData )
		{
			this.request = httpData.Request;
			this.progressCallback = httpData.ProgressCallback;
			this.successCallback = httpData.SuccessCallback;
			this.errorCallback = httpData.ErrorCallback;
			this.needUpdatingResponseId = needUpdating;
		}

		public bool NeedUpdatingResponseId
		{
			get
			{
				return needUpdatingResponseId;
			}
			set
			{
				needUpdatingResponseId = value;
			}
		}

	}
}
