/*
 * Sends requests to a server over HTTP and hands back either the server's answer or an error
 * marker, without throwing to the caller. Each call builds its own HttpClient, serializes the
 * given string list to JSON, posts it to a path under the first base URL, and parses the JSON
 * reply. A non-success status yields "ServerError", and an exception yields the same marker,
 * followed by the exception text in the list-returning calls. A further call posts an empty text
 * body to any URL and returns the reply unparsed.
 */
using System;							
using System.Collections.Generic; 
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net.Http;
namespace RenneLor
{
    internal sealed class ClientCommunication
    {
        string ServerServiceURL1;
       string ServerServiceURL2;
        bool IsUpload;
        float FileTransferPercent;
        bool isFileTransferred;
        bool isFileTransferInProgress;
        string password = "";
        string FileTransferStatusupdateId = "";
        string SendStatusUpdateID = "";
        string ServerMessageID = "";
        /// <summary>
        /// Stores the two base URLs and the password passed in; the request methods append fixed
        /// API paths beginning with a slash to ServerServiceURL1, so a base ending in a slash
        /// produces a doubled slash in the URL.
        /// </summary>
        public ClientCommunication(string ServiceURL, string ServiceURL2, string pass)
        {
            ServerServiceURL1 = ServiceURL;
           
            ServerServiceURL2 = ServiceURL2;
            password = pass;
        }

        /// <summary>
        /// Returns the server's list on success; callers can recognise failure by a first element
        /// of "ServerError", with a second element holding the exception text when the request or
        /// parsing threw.
        /// </summary>
        public async Task<List<String>> AppComAsync(List<string> _Data)
        {
            try
            {
                // The client is disposed at the end of the using block, so headers set here affect
                // only this request.
                using (var clienthttp = new HttpClient())
                {

                   
                  
                    clienthttp.DefaultRequestHeaders.Accept.Clear();
                    clienthttp.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    var myContent = JsonConvert.SerializeObject(_Data);

                    var url = ServerServiceURL1 + @"/api/applicationhandler/AppCom";
                    // The list is sent as a JSON array in a UTF-8 body with content type
                    // application/json; awaiting here means network failures surface as exceptions
                    // caught below.
                    HttpResponseMessage response = await clienthttp.PostAsync(url, new StringContent(myContent, Encoding.UTF8, "application/json"));


                    if (response.IsSuccessStatusCode)
                    {
                        string SerializedString = await response.Content.ReadAsStringAsync();
                        // A body that is not a JSON array of strings makes DeserializeObject
                        // throw, which the catch turns into the error list; a body of null returns
                        // null.
                        return JsonConvert.DeserializeObject<List<String>>(SerializedString);
                    }
                    else
                    {
                        List<String> errdata = new List<string>();
                        errdata.Add("ServerError");
                        return errdata;
                    }
                }
            }
            catch (Exception Ex)
            {
                List<String> errdata = new List<string>();
                errdata.Add("ServerError");
                errdata.Add(Ex.ToString());
                return errdata;
            }
           

        }

        /// <summary>
        /// Same request shape as AppComAsync, posted to the GetAds path, with the same success list
        /// and "ServerError" conventions.
        /// </summary>
        public async Task<List<String>> GetAdAsync(List<string> _data)
        {
            try
            {
                using (var clienthttp = new HttpClient())
                {
                    
                    //add accept header for json type
                    clienthttp.DefaultRequestHeaders.Accept.Clear();
                    clienthttp.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    var myContent = JsonConvert.SerializeObject(_data);

                    var url = ServerServiceURL1 + @"/api/applicationhandler/GetAds";
                    HttpResponseMessage response = await clienthttp.PostAsync(url, new StringContent(myContent, Encoding.UTF8, "application/json"));


                    if (response.IsSuccessStatusCode)
                    {
                        string SerializedString = await response.Content.ReadAsStringAsync();
                        return JsonConvert.DeserializeObject<List<String>>(SerializedString);
                    }
                    else
                    {
                        List<String> errdata = new List<string>();
                        errdata.Add("ServerError");
                        return errdata;
                    }
                }
            }
            catch (Exception Ex)
            {
                List<String> errdata = new List<string>();
                errdata.Add("ServerError");
                errdata.Add(Ex.ToString());
                return errdata;
            }

        }

        /// <summary>
        /// Returns a single string rather than a list, and on an exception gives only "ServerError"
        /// without the exception text.
        /// </summary>
        public async Task<string> AdClickedAsync(List<string> _data)
        {
            try
            {
                using (var clienthttp = new HttpClient())
                {

                   
                   
                    clienthttp.DefaultRequestHeaders.Accept.Clear();
                    clienthttp.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    var myContent = JsonConvert.SerializeObject(_data);

                    var url = ServerServiceURL1 + @"/api/applicationhandler/AdClicked";
                    HttpResponseMessage response = await clienthttp.PostAsync(url, new StringContent(myContent, Encoding.UTF8, "application/json"));


                    if (response.IsSuccessStatusCode)
                    {
                        string SerializedString = await response.Content.ReadAsStringAsync();
                        // The reply must be a quoted JSON string; plain unquoted text fails to
                        // parse and comes back as "ServerError".
                        return JsonConvert.DeserializeObject<string>(SerializedString);
                    }
                    else
                    {
                        return "ServerError";
                    }
                }
            }
            catch (Exception)
            {
                return "ServerError";
            }

        }


        /// <summary>
        /// Posts an empty text/plain body to the full URL given, not to a path under the stored
        /// base, and returns the raw reply text without JSON parsing.
        /// </summary>
        public async Task<string> ReadWebResponseStringAsync(string _url)
        {
            try
            {
                using (var clienthttp = new HttpClient())
                {

                    clienthttp.DefaultRequestHeaders.Accept.Clear();
                    clienthttp.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("text/plain"));
                    
                    var url = _url;
                    HttpResponseMessage response = await clienthttp.PostAsync(url, new StringContent("",Encoding.UTF8, "text/plain"));


                    if (response.IsSuccessStatusCode)
                    {
                        string SerializedString = await response.Content.ReadAsStringAsync();
                        return SerializedString;
                    }
                    else
                    {
                        return "ServerError";
                    }
                }
            }
            catch (Exception)
            {
                return "ServerError";
            }

        }
    }
}
