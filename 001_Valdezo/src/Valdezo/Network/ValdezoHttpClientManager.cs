using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using URLClient;

namespace Valdezo.Network
{
	/// <summary>
	/// HTTPÊMð§äv[WÀ
	/// </summary>
	public class ValdezoHttpClientManager : Singleton<ValdezoHttpClientManager>
	{
		/// <summary>
		/// ú»
		/// </summary>
		public override void OnInitialize()
		{
			// This keeps the manager alive across scene loads so that a queued transfer survives a
			// scene change.
			DontDestroyOnLoad( this );
		}

		/// <summary>
		/// HTTPÊMÅ¿vC'gûÊ
		/// </summary>
		const float MAX_HTTP_CONNECTION_TIMEOUT = 60f;

		/// <summary>
		/// ValdezoHttpClientDataôûÊ
		/// \¦pÌQÆæ
		/// </summary>
		private Queue<ValdezoHttpClientData> valdezoHttpClientDataQueue = new Queue<ValdezoHttpClientData>();

		/// <summary>
		/// HTTPÊMC_eO
		/// </summary>
		URLClient.HTTPClient httpClient = null;

		/// <summary>
		/// »Ý§äÅÌAltoHttpClientData
		/// </summary>
		private ValdezoHttpClientData nowValdezoHttpClientData = null;

		/// <summary>
		/// »Ý§äÅÌAltoHttpClientDataæ¾
		/// </summary>
		public ValdezoHttpClientData NowValdezoHttpClientData
		{
			get
			{
				return nowValdezoHttpClientData;
			}
		}

		/// <summary>
		/// ¶¬ÎÛ
		/// </summary>
		bool isDone = true;

		/// <summary>
		/// ¶¬ÎÛ
		/// </summary>
		public bool IsDone
		{
			get
			{
				return isDone;
			}
		}

		/// <summary>
		/// ÚÖÅðÁ¹é
		/// </summary>
		/// <param name="valdezoHttpClientData">åÁ¹îñ</param>
		public void AddHttpDataQueue( ValdezoHttpClientData valdezoHttpClientData )
		{
			// Items are only queued here; nothing is sent until HttpStart is called.
			valdezoHttpClientDataQueue.Enqueue( valdezoHttpClientData );
		}

		/// <summary>
		/// ÚÖÅðÁ¹é
		/// </summary>
		/// <param name="request">Ê¾</param>
		/// <param name="progressCallback">èúCxgÖ(nullÌÛÈµ)</param>
		/// <param name="successCallback">¬÷úøÔµIxgÖ(nullÌÛÈµ)</param>
		/// <param name="errorCallback">ÊMG[úCxgÖ(nullÌÛÈµ)</param>
		public void AddHttpDataQueue( ValdezoHttpRequest request,  ValdezoHttpClientData.ValdezoHttpProgressDelegate progressCallback, ValdezoHttpClientData.ValdezoHttpSuccessDelegate successCallback, ValdezoHttpClientData.ValdezoHttpErrorDelegate errorCallback )
		{
			valdezoHttpClientDataQueue.Enqueue( new ValdezoHttpClientData(request,progressCallback,successCallback,errorCallback) );
		}

		/// <summary>
		/// ÚÖÌÂðæ¾
		/// </summary>
		/// <returns>ÚÖÌÂ</returns>
		public int CountHttpDataQueue()
		{
			return valdezoHttpClientDataQueue.Count;
		}

		/// <summary>
		/// ÚÖÌÒð¨é
		/// </summary>
		public void AllClearHttpDataQueue()
		{
			valdezoHttpClientDataQueue.Clear();
		}

		/// <summary>
		/// ÚÖæªÌðú
		/// </summary>
		public void OneClearHttpDataQueue()
		{
			// Queue.Dequeue throws InvalidOperationException when the queue is empty.
			valdezoHttpClientDataQueue.Dequeue();
		}

		/// <summary>
		/// I¹t è
		/// </summary>
		bool isCancelTry = false;

		/// <summary>
		/// Whether a transfer coroutine is still inside its loop
		/// </summary>
		bool isRunning = false;

		/// <summary>
		/// ²½ŠèÏ¹
		/// XVÌtOïøÈêêsÈ¢½ßÊ½ÍTCv
		/// </summary>
		/// <returns></returns>
		public bool HttpCancel()
		{
			// The loop reads this flag between items and after a transfer ends, so a cancelled
			// item is never dequeued or reported as a success.
			isCancelTry = true;
			// isDone is set at once, so a new HttpStart is accepted; it waits for the cancelled
			// coroutine to unwind before it runs.
			isDone = true;

			//IÌÊMÉjI TCv¤
			if( httpClient == null ) {
				return true;
			}
			return httpClient.Cancel();
		}

		/// <summary>
		/// HTTPÊMCXe[^Xæ¾
		/// </summary>
		[System.Obsolete]
		public int GetHttpState()
		{
			if( httpClient == null ) {
				return (int)ConnectionState.Done;
			}
			return (int)httpClient.State;
		}

		/// <summary>
		/// HTTPÊMªI¹µÄ¢é©ÇÝ½¾·
		/// </summary>
		/// <returns>I¹µÄ¢éÈçtrue/I¹µÄ¢È¢Èçfalse</returns>
		public bool IsHttpFinished()
		{
			if( httpClient == null ) {
				return true;
			}
			return ( httpClient.State == ConnectionState.Done );
		}

		/// <summary>
		/// HTTPÊMòJnÆpJn
		/// </summary>
		public void HttpStart()
		{
			StartCoroutine( HttpStartCoroutine() );
		}

		/// <summary>
		/// HTTPÊMò®·é[`
		/// </summary>
		public IEnumerator HttpStartCoroutine()
		{
			//ü¡ÆÚÖÌ½ßÒ¿
			while( isDone == false ) {
				// This is yield break, not a wait: a second start while one is running simply does
				// nothing.
				yield break;// false Ì­ 1t[Ò¿
			}
			
			isDone		= false;
			// A cancelled run may still be unwinding; wait until it has left its loop.
			while( isRunning ) {
				yield return null;
			}
			isRunning	= true;
			isCancelTry = false;
			while( isCancelTry == false && valdezoHttpClientDataQueue.Count > 0 ) {

				//òÔAj/KvÈêÎÚÖ©ç·²{µÄnÂ
				nowValdezoHttpClientData = valdezoHttpClientDataQueue.Peek();

				//XpXÌ{fB¿
				URLClient.HTTPResponseHandler responseHandler = new URLClient.HTTPResponseMemoryStreamHandler();
				responseHandler.SetAllowInvalidSSLCertificates( false );
				URLClient.HTTPResponseHandler httpResponseHandler	= null;
				// A destination path switches to a download handler that streams to a file.
				// Without one, the handler passed in is null and the memory-stream handler built
				// above goes unused.
				if( nowValdezoHttpClientData.Request.GetDestinationPath() != null ) {
					httpResponseHandler = new URLClient.HTTPResponseDownloadHandler(nowValdezoHttpClientData.Request.GetDestinationPath(),false);
				}

				//nhbVÌàÍÊ\
				using( httpClient = new URLClient.HTTPClient( nowValdezoHttpClientData.Request.HttpRequest,httpResponseHandler ) ) {
					httpClient.ConnectionTimeout = MAX_HTTP_CONNECTION_TIMEOUT;

					ValdezoHttpResponse valdezoHttpResponse = new ValdezoHttpResponse();
					// A fresh response per attempt means a retried item never reports the previous
					// attempt's state.
					nowValdezoHttpClientData.Response = valdezoHttpResponse;

					while( httpClient.IsDone == false ) {
						nowValdezoHttpClientData.Response.HttpResponse = httpClient.Response;
						//IxgÖÉø¦½lð®µ¢é
						if(nowValdezoHttpClientData.ProgressCallback != null)
						{
							try {
								nowValdezoHttpClientData.ProgressCallback( nowValdezoHttpClientData.Response );
							}
							catch( System.Exception e ) {
								Debug.Log.Exception( e );
							}
						}

						// This polls once per frame, so the progress callback fires every frame
						// until the client is done.
						yield return null;
					}
					nowValdezoHttpClientData.Response.HttpResponse = httpClient.Response;

					// 200Èºðæ¾µ½çIxgÖ A»êÈOÈçG[
					if(	httpClient.IsDone == true &&
						httpClient.Error == null &&
						httpClient.Response != null &&
						httpClient.Response.StatusCode < 400
						&&
						isCancelTry == false	) {
						// The count check guards against a queue cleared from a callback during
						// the transfer.
						if( valdezoHttpClientDataQueue.Count > 0 && valdezoHttpClientDataQueue.Peek() == nowValdezoHttpClientData ) {
							valdezoHttpClientDataQueue.Dequeue();
						}
						// IxgÖ
						if( nowValdezoHttpClientData.SuccessCallback != null ) {
							try {
								nowValdezoHttpClientData.SuccessCallback( nowValdezoHttpClientData );
							}
							catch( System.Exception e ) {
								Debug.Log.Exception( e );
							}
						}
					}
					else {
						// A failure without a transport error, such as a 404 or a cancel, leaves
						// HttpError null, so error callbacks must check for null.
						if(httpClient.Error==null)
						{
						nowValdezoHttpClientData.Response.HttpError = null;
						}
						else
						{
						nowValdezoHttpClientData.Response.HttpError.Error = httpClient.Error;
						}
						//kïvÈÊMÍLDO
						if(nowValdezoHttpClientData.Request.GetNoRetryRequest() && valdezoHttpClientDataQueue.Count > 0 && valdezoHttpClientDataQueue.Peek() == nowValdezoHttpClientData)
						{
							valdezoHttpClientDataQueue.Dequeue();
						}

						//GG[úsÈ¤
						if(nowValdezoHttpClientData.ErrorCallback != null)
						{
							try {
								nowValdezoHttpClientData.ErrorCallback(nowValdezoHttpClientData);
							}
							catch( System.Exception e ) {
								Debug.Log.Exception( e );
							}
						}
						// Any failure stops the whole queue; items behind the failed one stay
						// queued.
						if( isCancelTry == false ) {
							isDone = true;
						}
						isRunning = false;
						yield break;
					}

				}

			}
			// This is reached when the queue empties or after a cancel between items.
			if( isCancelTry == false ) {
				isDone = true;
			}
			isRunning = false;

		}

	}
	
}
