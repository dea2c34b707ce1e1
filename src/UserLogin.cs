/*
 * Drives an account sign-up and sign-in flow against Parse by switching panel GameObjects; Push
 * methods show a panel and Pop methods step back. userName and userPass hold the typed email and
 * password, which SetEmail and SetPassword read from the labels. CreateAccount and LogIn start
 * coroutines that wait for the Parse task, then push the completion, email-taken, signed-in or
 * error panel.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using Parse;

public class UserLogin : MonoBehaviour
{

    // VIEW CONTROLLER   ==================
    public GameObject _welcomeMessage;
    public GameObject _signUp;
    public GameObject _signUpVerify;
    public GameObject _signUpEmailTaken;
    public GameObject _signUpComplete;
    public GameObject _signedIn;
    public GameObject _signedOut;
    public GameObject _signInError;

    public UILabel userEmailLabel;
    public UILabel userPasswordLabel;
    public UILabel signUpVerifyEmailLabel;
    public UILabel signUpEmailTakenLabel;
    public UILabel finishedEmailLabel;
    public UILabel loginConfirmLabel;
    public UILabel signedInLabel;
    public UILabel signUpCompleteLabel;
    public string userName;
    public string userPass;



    public void SetEmail()
    {
        userName = userEmailLabel.text;
    }

    public void SetPassword()
    {
        userPass = userPasswordLabel.text;
    }


    /// <summary>
    /// Prefills the email label from userName, which Start may have set from a cached Parse user.
    /// </summary>
    public void PushSignUp()
    {
        _welcomeMessage.SetActive(false);
        _signUp.SetActive(true);
        userEmailLabel.text = userName;
    }

    public void PopSignUp()
    {
        _signUp.SetActive(false);
        _welcomeMessage.SetActive(true);
    }

    /// <summary>
    /// Captures the email and password from the labels and echoes the email on the verify panel.
    /// </summary>
    public void PushSignUpVerify()
    {
        SetEmail();
        SetPassword();

        _signUp.SetActive(false);
        signUpVerifyEmailLabel.text = userName;
        _signUpVerify.SetActive(true);

    }

    public void PopSignUpVerify()
    {
        _signUp.SetActive(true);
        _signUpVerify.SetActive(false);
    }

    public void PushSignUpEmailTaken()
    {
        _signUpVerify.SetActive(false);
        _signUpEmailTaken.SetActive(true);
    }

    public void PopSignUpEmailTaken()
    {
        _signUpEmailTaken.SetActive(false);
        _signUp.SetActive(true);
    }

    public void PushSignUpComplete()
    {
        _signUpVerify.SetActive(false);
        _signUpComplete.SetActive(true);
        signUpCompleteLabel.text = userName;
    }

    /// <summary>
    /// Finishing sign-up goes straight into LogIn, which reads the credentials from the labels
    /// again.
    /// </summary>
    public void PopSignUpComplete()
    {
        _signUpComplete.SetActive(false);
        LogIn();
    }

    public void PushSignInError()
    {
        _signUp.SetActive(false);

        _signInError.SetActive(true);
    }

    public void PopSignInError()
    {
        _signUp.SetActive(true);
        _signInError.SetActive(false);
    }
    public void PushSignedIn()
    {
        _signUpVerify.SetActive(false);
        _signUp.SetActive(false);
        _signedIn.SetActive(true);
        signedInLabel.text = userName;
    }
    public void PopSignedIn()
    {
        _signedIn.SetActive(false);
    }

    // =======================================

    // MODEL ================

    public enum loginType
    {
        parse,
        facebook,
        twitter
    }


    // Create a new user;

    public void CreateAccount()
    { 
      // The email serves as both Username and Email, so logging in later uses the email as the
      // username.
      ParseUser user = new ParseUser()
        {
            Username = userName,
            Password = userPass,
            Email = userName
        };

        StartCoroutine(ParseCreateAccount(user));
    }

    IEnumerator ParseCreateAccount(ParseUser user)
    {
        bool success = false;
        // The continuation only records the outcome in success. The coroutine polls the
        // continuation's own task, which completes after that callback has run, so success is
        // final when it is read.
        var signUpTask = user.SignUpAsync().ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                Log("Error: " + t.Exception.Message);
                Log(t.Exception.InnerExceptions.Count + string.Empty);
                Log(t.Exception.InnerExceptions[0].Message);
                // A second inner exception is logged only when the failure carries one.
                if (t.Exception.InnerExceptions.Count > 1)
                    Log(t.Exception.InnerExceptions[1].Message);
            }
            else
            {
                Log("User " + userName + " successfully registered");
                success = true;
            }
        });

        while (!signUpTask.IsCompleted)
            yield return null;

        // Every failure, whatever its cause, leads to the email-taken panel.
        if (success)
            PushSignUpComplete();
        else
            PushSignUpEmailTaken();
    }

    // Log in an existing user

    public void LogIn()
    {
        // Hides both sign-up panels, whichever one the call came from.
        _signUp.SetActive(false);
        _signUpVerify.SetActive(false);
        SetEmail();
        SetPassword(); 
        Log("Logging In");

        StartCoroutine(ParseLogin());
    }
    IEnumerator ParseLogin()
    {

        bool success = false;

        var logInTask = ParseUser.LogInAsync(userName, userPass).ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                Log("Error: " + t.Exception.Message);
                Log(t.Exception.InnerExceptions.Count + string.Empty);
                Log(t.Exception.InnerExceptions[0].Message);
                success = false;
            }
            else
            {
                // On success the log reports the session and the emailVerified field, but login
                // goes ahead whether or not the email is verified.
                Log(string.Empty + ParseUser.CurrentUser.IsAuthenticated);
                Log("Email Verified:" + ParseUser.CurrentUser.Get<bool>("emailVerified"));
                success = true;
                Log("User " + userName + " successfully Logged In!");
            }
        });

        while (!logInTask.IsCompleted)
            yield return null;

        if (success)
            PushSignedIn();
        else
            PushSignInError();
    }

    // Log in an FB User

    public void FBLogin() // WIP
    {

    }

    // Log in a Twitter User

    public void TwitterLogin() // WIP
    {

    }

    // Log out

    public void LogOut()
    {
        // Only ends the Parse session; no panels change here.
        ParseUser.LogOut();
    }

    void Log(string s)
    {
        Debug.Log(s);
    }

    // Use this for initialization
    IEnumerator Start()
    { 


        // Start runs as a coroutine; when Parse holds a cached user, it waits 0.2 s and then
        // copies that username into userName.
        if (ParseUser.CurrentUser != null)
        {
            Log(ParseUser.CurrentUser.Username + " found.");
            yield return new WaitForSeconds(0.2f);
            userName = ParseUser.CurrentUser.Username + string.Empty;
        }

    }

    // Update is called once per frame
    void Update()
    {
    }
}
