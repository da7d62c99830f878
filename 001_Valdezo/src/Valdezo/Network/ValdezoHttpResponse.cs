/*
 * Wraps a URLClient response and an error holder for one HTTP job. While the transfer runs, the
 * manager replaces HttpResponse every frame, and on failure it either sets HttpError.Error or
 * replaces HttpError with null. Each query method returns 0 or null while no response is set.
 */
using System.Collections.Generic;
using URLClient;

namespace Valdezo.Network
{
	/// <summary>
	/// ÊMÊÌNXB
	/// </summary>
	public class ValdezoHttpResponse
	{
		private URLClient.IHTTPResponse httpResponse= null;
		private ValdezoHttpClientError		httpError	= null;

		//RXgN^
		public ValdezoHttpResponse()
		{
			// Created up front so the manager can assign HttpError.Error directly; it may later
			// become null, so readers should check it.
			httpError = new ValdezoHttpClientError();
		}
		
		/// <summary>
		/// ÊM¶¬Ê
		/// </summary>
		public URLClient.IHTTPResponse HttpResponse
		{
			get
			{
				return httpResponse;
			}
			set
			{
				httpResponse = value;
			}
		}

		/// <summary>
		/// G[
		/// </summary>
		public ValdezoHttpClientError HttpError
		{
			get
			{
				return httpError;
			}
			set
			{
				httpError = value;
			}
		}

		/// <summary>
		/// ÊMóµÌÚ®æ¾
		/// </summary>
		/// <returns>ÚXe[^X</returns>
		public float GetProgress()
		{
			if( httpResponse == null ) {
				return 0f;
			}
			return httpResponse.Progress;
		}

		/// <summary>
		/// ÊMêÊÌæ¾
		/// </summary>
		public long GetStatusCode()
		{
			if( httpResponse == null ) {
				return 0;
			}
			return httpResponse.StatusCode;
		}

		/// <summary>
		/// HTTPwb_[¾(FCXÌÅÕEÉðÜÜÈ¢ð¯)
		/// </summary>
		/// <returns>HTTPwb_[</returns>
		public Dictionary<string,string> GetHeaders()
		{
			//Ìæ¾
			if( httpResponse == null )	return null;
			// Copied into a new dictionary so callers can change the result without touching the
			// response; Add throws if the same key arrives twice.
			Dictionary<string, string> headerDic = new Dictionary<string, string>();
			foreach( KeyValuePair<string, string> headerInfo in httpResponse.Headers ) {
				//CODXMg®ÌwbãFpSTÐªè ÔµªÇ
				headerDic.Add( headerInfo.Key, headerInfo.Value );
			}
			return headerDic;
		}

		/// <summary>
		/// àÌút@ÉÏ·(¤©ç»µÄæ¾Åæ¢ÆG¼)
		/// </summary>
		/// <returns>ÊMæêÌàe</returns>
		public byte[] ContentToBytes()
		{
			if( httpResponse == null )	return null;
			return httpResponse.ContentToBytes();
		}

		/// <summary>
		/// ÊMêÈest([ÅpJn¿)
		/// </summary>
		/// <returns>àÍS</returns>
		public string ContentToString()
		{
			if( httpResponse == null )	return null;
			return httpResponse.ContentToString( null );
		}
	}
}
