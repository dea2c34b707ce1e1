/*
 * Opens and closes an in-app web view through UniWebView. ToggleWebView stores the URL and either
 * builds the view on a coroutine or closes the open one. The view's message, load and close events
 * either show the page or route into CloseWebView, and closing resumes the game's music.
 */
using UnityEngine;
using System.Collections;

public class WebBrowser : MonoBehaviour
{

    private GlobalBase GB;
    private Rect locationAndSize = new Rect();
    private bool showNavigationButtons = true;
    private bool fullScreen;
    private string homeURL;
    public UIPanel webBrowser;
    public UISprite webBrowserPanel;
    public UISprite webviewZone;
    public UIButton back;
    public UIButton forward;
    public UILabel address;


    private UniWebView _webView;    // reference to our web browser controller
    private string _errorMessage;   // a message for the error that occur when loading a page
    private FrontEndControl FE;

    private float count;

    // Use this for initialization
    void Start ()
    {
	    GB = FindObjectOfType<GlobalBase>();

        FE = FindObjectOfType<FrontEndControl>(); 
    }

    void Log(object o)
    {
        Debug.Log(o);
    }

    /// <summary>
    /// When a view is open, the url is still stored, but the call only closes the view.
    /// </summary>
    public void ToggleWebView(string url)
    {
        homeURL = url;

        if (_webView == null)
        {
            Log("Creating WebView");

            CreateWebView();
        }
        else if (_webView != null)
        {
            CloseWebView();
        }
            
    }

    public void CreateWebView()
    {
        StartCoroutine(CreateWebViewThread());
    }

    IEnumerator CreateWebViewThread()
    {
        yield return new WaitForEndOfFrame();

        Log("// Setup browser UI");
        Log("... Creating _webView ...");

        // An existing UniWebView component is reused, but event handlers are attached only when
        // the component is added here.
        _webView = GetComponent<UniWebView>();
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();

            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
        }

        _webView.url = homeURL;

        Log("... Loading _webView URL ...");

        _webView.ShowToolBar(true);
        _webView.Show();
        _webView.Load();

        // Clears any error left from an earlier page before OnLoadComplete reports on this one.
        _errorMessage = null;

    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log(message.rawMessage);

        // Check the path and do something.
        if (string.Equals(message.path, "close"))
        {
            Log("Closing Web View via OnReceivedMessage()");
            CloseWebView();
        }
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            _webView.ShowToolBar(true);
            webView.Show();
        }
        else
        {
            Log("Something wrong in webview loading: " + errorMessage);
            _errorMessage = errorMessage;
        }
    }

    /// <summary>
    /// Closes the view itself and returns false, telling UniWebView not to close it again.
    /// </summary>
    bool OnWebViewShouldClose(UniWebView webView)
    {
        Log("OnWebViewShouldClose() called");

        Log("Closing Web View via OnWebViewShouldClose. [webView == _webView = false]");
        CloseWebView();

        return false;

    }

    public void CloseWebView()
    {

        Log("Closing Web View [CloseWebView()]");

        if(_webView != null)
        {
            _webView.Hide();
            // Destroy takes effect at the end of the frame, so the unsubscribes below still reach
            // the component.
            Destroy(_webView);

            _webView.OnReceivedMessage -= OnReceivedMessage;
            _webView.OnLoadComplete -= OnLoadComplete;
            _webView.OnWebViewShouldClose -= OnWebViewShouldClose;

            _webView = null;
            // Options_Music is a percentage, so 80 gives volume 0.8. Both branches play music, so
            // closing with no view open still restarts it.
            GB.audioManager.PlayMusic(GB.Options_Music / 100.0f);
        }
        else
        {
            GB.audioManager.PlayMusic(GB.Options_Music / 100.0f);
        }
        
    }

    /// <summary>
    /// Both navigation calls need an open view, because _webView is null after closing.
    /// </summary>
    public void GoBack()
    {
        _webView.GoBack();
    }
    public void GoForth()
    {
        _webView.GoForward();
    }

}
