/*
 * Talks to a payments server over UnityWebRequest: it posts purchase data for validation, uploads
 * log files and polls connectivity. As a persistent singleton component, it checks every 20
 * seconds of unscaled time whether the validation manager has pending items and the device is
 * online. If so, it pings a URL and, on a good response, asks the manager to validate its next
 * item. Every request goes through RequestCoroutine, which adds an Authorization header when a
 * session is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Text;
using System;
using InAppPurchasing;


public class Server : MonoBehaviour, IAPValidationService {

	// You must set your payments server URL from Heroku
	private const string kServerBaseUrl = "https://payments.example";
	private const string kLogServerBaseUrl = kServerBaseUrl + "/log";

	private const string kValidIAPResponse = "true";
    private const int kAvtoCheckInterval = 20;

	private static Server _instance;
	/// <summary>
	/// Reuses any Server already in the scene or creates one on a new GameObject; Init guards
	/// itself, so calling it both here and from Awake is harmless.
	/// </summary>
	public static Server Instance { 
		get { 
			if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<Server>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("Server");
                    _instance = go.AddComponent<Server>();
                }

                _instance.Init();
			}
			return _instance;
		}
	}

	public static bool HasInstance {
		get
		{
			return _instance != null;
		}
	}

	/// <summary>
	/// A second Server destroys only its own component and leaves its GameObject in place.
	/// </summary>
	void Awake () {
		if (_instance == null) {
			_instance = this;
            Init();
		}
		else if (_instance == this) 
			Init ();
		else
			Destroy (this);
	}

	[SerializeField] private string _baseUrl;
	[SerializeField] private string _skey;
	[SerializeField] private string _pingUrl = "https://m.facebook.com/";
    private string _session;

	private bool _initialized = false;
	private void Init () {

		if (_initialized)
			return;

		_initialized = true;

		if (string.IsNullOrEmpty (_baseUrl))
			_baseUrl = kServerBaseUrl;

		DontDestroyOnLoad (gameObject);

		// The first check runs one interval after initialisation, not immediately.
		_nextCheckTime = Time.unscaledTime + kAvtoCheckInterval;
	}

	private float _nextCheckTime;

	void Update () {
		// Unscaled time keeps the polling going even while the game's time scale is zero.
		if (Time.unscaledTime > _nextCheckTime) {
			_nextCheckTime = Time.unscaledTime + kAvtoCheckInterval;
			CheckServer ();
		}
	}

	private void CheckServer () {
        if (IAPValidationManager.HasInstance && IAPValidationManager.Instance.HasPendingItems && Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The ping uses a 20-second timeout; on failure nothing happens until the next tick.
            StartCoroutine(RequestCoroutine(_pingUrl, "GET", null, (UnityWebRequest res) => {
                if (res.isNetworkError || res.isHttpError)
                {
                    return;
                }

                IAPValidationManager.Instance.ValidateNextPendingItem();
            }, kAvtoCheckInterval));
        }
	}

	public void ValidatePurchase (IAPValidationData validationData, Action<IAPValidationResult> callback) {
		StartCoroutine (RequestCoroutine (_baseUrl + "/iapv", "POST", (UnityWebRequest req) => {

			byte[] bodyBytes = Encoding.UTF8.GetBytes(JsonUtility.ToJson(validationData));

			req.uploadHandler = new UploadHandlerRaw(bodyBytes)
			{
				contentType = "application/json"
			};

		}, (UnityWebRequest req) => {

			// Transport or HTTP errors report Error, which makes the manager queue the item again.
			if (req.isNetworkError || req.isHttpError) {
				Debug.Log ("Validate purchase error: " + req.error);

				// Server is not answer. Try validatation next time!
				if (callback != null) {
					callback(IAPValidationResult.Error);
				}
			}
			else {
				
				string response =  req.downloadHandler.text;
				Debug.Log ("Validate purchase success, response: " + response);

				// Only a body of exactly "true" counts as valid. Any other text, including
				// different casing or trailing whitespace, reports Failed, and SuccessTest is
				// never produced here.
				if (response == kValidIAPResponse) {

					if (callback != null) {
						callback (IAPValidationResult.Success);
					}

				} else {

					if (callback != null) {
						callback (IAPValidationResult.Failed);
					}

				}

			}

		}));
	}

	/// <summary>
	/// Returns the coroutine without starting it, so the caller must run it. The callback gets null
	/// on failure and the response text on success.
	/// </summary>
	public IEnumerator UploadLogCoroutine (string fileName, byte[] bytes, Action<string> callback) {
		
		string newUrl = string.Format("{0}/log/{1}", _baseUrl, WWW.EscapeURL(fileName));

		return RequestCoroutine (newUrl, "PUT", (UnityWebRequest req) => {
			
			req.uploadHandler = new UploadHandlerRaw(bytes);

		}, (UnityWebRequest req) => {

			if (req.isNetworkError || req.isHttpError) {
				Debug.Log ("Upload log error: " + req.error);

				// Server is not answer. Try request next time!
				if (callback != null)
					callback (null);
			}
			else {

				string response =  req.downloadHandler.text;

				if (callback != null)
					callback (response);
				
				Debug.Log ("Upload log success, response: " + response);
			}

		});

	}

	private IEnumerator RequestCoroutine (string url, string method, Action<UnityWebRequest> handler, Action<UnityWebRequest> callback, int timeout = 0) {

		Debug.Log ("[Server.Request] url = " + url);

		using (UnityWebRequest req = new UnityWebRequest (url, method)) {

			if (!string.IsNullOrEmpty (_session)) {
				// Server Authorization!
				req.SetRequestHeader ("Authorization", _session);
			}

			if (timeout > 0)
				req.timeout = timeout;

			if (handler != null)
				handler (req);

			// A download buffer is attached only when a callback will read the response.
			if (callback != null)
				req.downloadHandler = new DownloadHandlerBuffer ();
				
			// The callback runs before the using block disposes the request, so it must read the
			// response synchronously.
			yield return req.SendWebRequest ();

			if (callback != null)
				callback (req);
		}
	}

}
