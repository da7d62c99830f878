/*
 * Bundles one network call's URL, raw request body bytes and three callbacks: success, timeout and
 * failure. Each is exposed as a plain get/set property over its field. Only the success callback
 * receives an argument, the HTTPClient.
 */
using System;
using UnityEngine;
using URLClient;


[Serializable]
public class SaveNetworkParameter : BaseModel<SaveNetworkParameter>
{

    [SerializeField]
    string url;

    [SerializeField]
    byte[] requestParameter;

     [SerializeField]
   System.Action<HTTPClient> success;

    [SerializeField]
    System.Action timeout;

    [SerializeField]
   System.Action failed;


    public string Url { get{ return this.url; } set{ this.url = value; } }

    public byte[] RequestParameter { get{ return this.requestParameter; } set{ this.requestParameter = value; } }

    public System.Action<HTTPClient> Success { get{ return this.success; } set{ this.success = value; } }

    public System.Action Timeout { get{ return this.timeout; } set{ this.timeout = value; } }

    public System.Action Failed { get{ return this.failed; } set{ this.failed = value; } }

}
