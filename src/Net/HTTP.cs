/*
 * Posts JSON requests to one fixed endpoint and hands back typed replies. Send wraps the request
 * as {rpc, msgs}, serializes it with LitJson and starts SendData as a coroutine. SendData posts
 * the body; on success it deserializes the reply's "msgs" field into T, and on a network failure
 * it passes a fresh T carrying only the error. ResponseData and RequestData are the bases for each
 * message pair, such as login and rank.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace Net
{
    public class HTTP : MonoSingleton<HTTP>
    {
        public string url = "https://game.example/Test/";
        public int timeOut = 5;


        public IEnumerator SendData<T>(string data, System.Action<T> callback = null) where T : ResponseData, new()
        {
            Debug.Log(data);
            using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
            {
                // UnityWebRequest.timeout is in seconds.
                request.timeout = timeOut;
                byte[] postBytes = Encoding.UTF8.GetBytes(data);
                request.uploadHandler = new UploadHandlerRaw(postBytes);
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", "application/json");
                yield return request.SendWebRequest();

                // A reply with any status other than 200 reaches no callback, and with no callback
                // a reply is dropped unparsed.
                if (request.isNetworkError)
                {
                    if (callback != null)
                    {

                        T response = new T();
                        response.error = request.error;
                        callback(response);

                    }
                }
                else if (request.responseCode == 200)
                {
                    if (callback != null)
                    {
                            Debug.Log(request.downloadHandler.text);
                            JsonData reply = JsonMapper.ToObject(request.downloadHandler.text);
                            // For example, a body {"msgs":{"id":"p1"}} sent for a LoginResponse
                            // gives a response whose id is "p1" and whose error is null.
                            callback(JsonMapper.ToObject<T>(reply["msgs"].ToJson()));
                   
                    }
                }
            }
        }


        public void Send<T>(RPC rpc, RequestData requestData, System.Action<T> callback = null) where T : ResponseData, new()
        {
            var envelope = new
            {
                rpc = rpc,
                msgs = requestData
            };
            StartCoroutine(SendData<T>(JsonMapper.ToJson(envelope), callback));
        }

    }

    public class ResponseData
    {
        public string error;
    }

    public class RequestData
    {

    }



    public class LoginRequest : RequestData
    {
        public string id;//玩家唯一识别码
        public string avatarUrl;
        public string nickName;
    }

    public class LoginResponse : ResponseData
    {
        public string id;//玩家唯一识别码
    }

    public class RankRequest : RequestData
    {
        public string id;//玩家唯一识别码
    }


    public class RankResponse : ResponseData
    {
        public List<RankInfo> rankInfos;
        public int selfRankIndex;//自己的排名
    }

}
