/*
 * Opens the device's mail composer, pre-filled from a SupportMailSettings object, and reports the
 * result through two callbacks. Show stores the callbacks and settings, builds the subject, body
 * and attachments, and passes them to OpenMailForm. Both the composer route and the cannot-send
 * route end in OnComplete, which calls onSuccess for Sent and onFail for any other result.
 */
using UnityEngine;
using TalsaRa.MonoBehaviours;
using System;
using TalsaRa;
using System.Text;
using System.Collections.Generic;

public class SupportMail
{
    private SupportMailSettings _settings;
    /// <summary>
    /// Either callback may be null; OnComplete checks before invoking.
    /// </summary>
    private Action _onSuccess;
    private Action _onFail;

    public SupportMail() 
    {

    }

    private void OpenMailForm(string toAddress, string subject, string body, bool isHTML, string[] attachFilePathList)
    {
        // メールが送れるかどうか確認します。
        if (TalsaRa.MonoBehaviourSingleton<MailComposeViewPlugin>.Instance.CanSendMail())
        {
            UnityEngine.Debug.Log("CanSendMail true");

            TalsaRa.MonoBehaviourSingleton<MailComposeViewPlugin>.Instance.Show(toAddress,
                           subject,
                           body,
                           isHTML ? true : false,
                           attachFilePathList,
                           OnComplete);
        }
        else
        {
                UnityEngine.Debug.Log("CanSendMail false");
                _settings.OnMailUnSetup();
                // Reports Failed right away, so onFail still fires when no mail account is set up.
                OnComplete(MailComposeViewPlugin.SendMailResultType.Failed);
            }
    }

    public void Show(System.Action onSuccess, System.Action onFail, SupportMailSettings settings) 
    {
        // Must be set before OpenMailForm, whose cannot-send branch calls into _settings.
        _settings = settings;
        _onSuccess = onSuccess;
        _onFail = onFail;


        string subjectStr = _settings.GetSubject();
        StringBuilder bodyStr = new StringBuilder(_settings.GetBody());
        // Turns literal backslash-n pairs into line breaks, so "a\\nb" becomes two lines.
        bodyStr.Replace("\\n", "\n");
        bool isHTML = false;
        List<string> fileList = _settings.CreateAttachFile();


        
        OpenMailForm("support@mail.example", subjectStr, bodyStr.ToString(), isHTML, fileList.ToArray());
    }
    private void OnComplete(MailComposeViewPlugin.SendMailResultType resultType)
    {

        MailComposeViewPlugin.SendMailResultType resultTypeStr = MailComposeViewPlugin.SendMailResultType.NotSent;
        resultTypeStr = resultType;
        Debug.Log(resultTypeStr);
        switch (resultType)
        {
            case MailComposeViewPlugin.SendMailResultType.Sent:
                {
                    if(_onSuccess != null)
                    {
                        _onSuccess();
                    }
                    break;
                }
            // NotSent, Failed and any other value all go to onFail.
            default:
                {
                    if (_onFail != null)
                    {
                        _onFail();
                    }
                    break;
                }
        }
    }
}
