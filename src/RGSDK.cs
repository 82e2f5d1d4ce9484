/*
 * Reports device, first-visit and login information for a game to a stats server by posting
 * Base64-encoded JSON. The constructor stores game name, id and channel; Init then reads the
 * device id and platform, reads and clears a first-run flag in LocalData, and starts a background
 * thread that makes three synchronous posts in order: device info, visitor info only on the first
 * run, then login info. CreatePostHttpResponse builds each request and returns the response, or
 * null when the request fails; callers read and discard the body.
 */
using LTGame.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using UnityEngine;
class RGSDK
{
    private const string SAVE_KEY = "RGSDK";
    private bool _isFirst;
    private string _gameName;
    private int _gameId;
    private string _uniqId;
    private string _deviceType;
    private string _channelId;
    /// <summary>
    /// The host comes from an environment variable when set, otherwise a built-in default; each
    /// call appends its endpoint path.
    /// </summary>
    private string _hostUrl = Environment.GetEnvironmentVariable("RGSDK_HOST_URL") ?? "https://www.stats-service.example";
    private static readonly string DefaultUserAgent = "RGSDK_LT";

    public RGSDK(string gameName, int gameId, string channelId)
    {
        _gameName = gameName;
        _gameId = gameId;
        _channelId = channelId;
    }

    public void Init()
    {
        _uniqId = SystemInfo.deviceUniqueIdentifier;
        // Defaults to true when never saved; it is cleared to false before the thread starts, so
        // only the first Init stored on the device sends visitor info.
        _isFirst = LocalData.instance.GetBool(SAVE_KEY, true);

        // Device type codes: 1 for iPhone, 2 for Android, 0 for every other platform, including
        // the editor.
        _deviceType = "0";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _deviceType = "1";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            _deviceType = "2";
        }

        LocalData.instance.SaveBool(SAVE_KEY, false);
        // All network calls run on this thread, one after another.
        new Thread(new ThreadStart(_MainFunc)).Start();
    }

    private void _MainFunc()
    {
        _CallDeviceInfo();
        if (_isFirst)
        {
            _CallVisitorInfo();
        }
        // A null response from an earlier call only ends that call, so login info is still sent.
        _CallLoginInfo();
    }

    private void _CallDeviceInfo()
    {
        Dictionary<string, string> tmpDict = new Dictionary<string, string>();
        tmpDict.Add("channelId", _channelId);
        tmpDict.Add("devType", _deviceType);
        tmpDict.Add("devNo", _uniqId);
        tmpDict.Add("gameId", _gameId.ToString());
        tmpDict.Add("gameName", _gameName);
        HttpWebResponse response = CreatePostHttpResponse(_hostUrl + "/deviceInfo/", tmpDict);
        if (response == null) return;
        StreamReader stream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
        stream.ReadToEnd();
    }

    private void _CallVisitorInfo()
    {
        Dictionary<string, string> tmpDict = new Dictionary<string, string>();
        tmpDict.Add("device", _uniqId);
        tmpDict.Add("deviceType", _deviceType);
        HttpWebResponse response = CreatePostHttpResponse(_hostUrl + "/visitorInfo/", tmpDict);
        if (response == null) return;
        StreamReader stream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
        stream.ReadToEnd();
    }

    private void _CallLoginInfo()
    {
        Dictionary<string, string> tmpDict = new Dictionary<string, string>();
        tmpDict.Add("device", _uniqId);
        tmpDict.Add("deviceType", _deviceType);
        tmpDict.Add("type", "0");
        HttpWebResponse response = CreatePostHttpResponse(_hostUrl + "/loginInfo/", tmpDict);
        if (response == null) return;
        StreamReader stream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
        stream.ReadToEnd();
    }

    private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, string> parameters, string userAgent = null)
    {
        if (string.IsNullOrEmpty(url)) { throw new ArgumentNullException("url"); }
        HttpWebRequest request = null;
        if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
        {
            // This sets a process-wide callback that accepts a certificate only when there are no
            // SSL policy errors; HTTPS requests also use HTTP/1.0 and the default credentials.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
            request = WebRequest.Create(url) as HttpWebRequest;
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            request.ProtocolVersion = HttpVersion.Version10;
        }
        else
        {
            request = WebRequest.Create(url) as HttpWebRequest;
        }
        try
        {
            request.Method = "POST";
            request.ContentType = "application/json";
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        if (!string.IsNullOrEmpty(userAgent))
        {
            request.UserAgent = userAgent;
        }
        else
        {
            request.UserAgent = DefaultUserAgent;
        }

        HttpWebResponse response = null;
        if (parameters != null && parameters.Count != 0)
        {
            StringBuilder sb = new StringBuilder();
            int num = 0;

            sb.Append("{");
            // num puts a comma before every entry after the first; channelId a and devType 2 give
            // {"channelId":"a","devType":"2"}. Keys and values are inserted between quotes as they
            // are.
            foreach (string key in parameters.Keys)
            {
                if (num > 0)
                {
                    sb.AppendFormat(",\"{0}\":\"{1}\"", key, parameters[key]);
                }
                else
                {
                    sb.AppendFormat("\"{0}\":\"{1}\"", key, parameters[key]);
                }
                num++;
            }
            sb.Append("}");
            string json = sb.ToString();

            //base64加密
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            // The body is the UTF-8 bytes of the Base64 text, not of the JSON itself.
            string base64 = Convert.ToBase64String(bytes);

            byte[] data = Encoding.UTF8.GetBytes(base64);
            // With null or empty parameters no body is written and the request is sent without
            // content.
            request.ContentLength = data.Length;
            try
            {
                Stream writer = request.GetRequestStream();
                writer.Write(data, 0, data.Length);
                writer.Close();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        try
        {
            // Any failure GetResponse throws for, including error status codes, is logged and
            // leaves the result null.
            response = request.GetResponse() as HttpWebResponse;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return response;
    }
}
