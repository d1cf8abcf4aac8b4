/*
 * Signs in to Google Play Games and then calls exactly one of the two callbacks it is given. When
 * no account is already signed in, it tries a silent sign-in that also asks for the Drive
 * app-folder scope and falls back to the interactive sign-in. When an account exists, it goes
 * straight to the interactive sign-in without that scope. Either callback may be null, in which
 * case it is skipped.
 */
using UnityEngine;
using SA.Android.GMS.Auth;
using SA.Android.GMS.Games;
using SA.Android.GMS.Common;
using SA.Android.GMS.Drive;
using UnityEngine.UI;

public class GP_SineIn_GALBETIA {
    
    public GP_SineIn_GALBETIA()
    {
    }

    public void playServiceConnect_SetCompFunc(UnityEngine.Events.UnityAction successFunc,UnityEngine.Events.UnityAction<string> failedFunc)
    {
        // A null last account selects the silent-then-interactive flow; any existing account
        // selects the direct interactive sign-in.
        AN_GoogleSignInAccount account = AN_GoogleSignIn.GetLastSignedInAccount();
        if (account == null)
        {
            SignInFlow(successFunc, failedFunc);
        }
        else
        {
            SignInNoSilent(successFunc, failedFunc);
        }
    }

    void SignInNoSilent(UnityEngine.Events.UnityAction successFunc, UnityEngine.Events.UnityAction<string> failedFunc)
    {
        AN_GoogleSignInOptions.Builder builder = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);
        builder.RequestId();
        builder.RequestEmail();
        builder.RequestProfile();

        AN_GoogleSignInOptions gso = builder.Build();
        AN_GoogleSignInClient client = AN_GoogleSignIn.GetClient(gso);

        client.SignIn((signInResult) =>
        {
            if (signInResult.IsSucceeded)
            {
                if (successFunc != null) { successFunc(); }
            }
            else
            {
                if (failedFunc != null) { failedFunc(signInResult.Error.FullMessage); }
            }
            // Clearing the captured callbacks after the result means a repeated result on this
            // closure cannot call them again.
            successFunc = null;
            failedFunc = null;
        });
    }

    void SignInFlow(UnityEngine.Events.UnityAction successFunc,UnityEngine.Events.UnityAction<string> failedFunc)
    {
        AN_GoogleSignInOptions.Builder builder = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);
        builder.RequestId();
        builder.RequestEmail();
        builder.RequestProfile();
        builder.RequestScope(AN_Drive.SCOPE_APPFOLDER);

        AN_GoogleSignInOptions gso = builder.Build();
        AN_GoogleSignInClient client = AN_GoogleSignIn.GetClient(gso);

        // The interactive SignIn is tried only if the silent attempt fails, so the user sees a
        // prompt only when one is needed.
        client.SilentSignIn((result) => {
            if (result.IsSucceeded)
            {
                if (successFunc != null) { successFunc(); }
                successFunc = null;
                failedFunc = null;
            }
            else
            {
                client.SignIn((signInResult) =>
                {
                    if (signInResult.IsSucceeded)
                    {
                        if (successFunc != null) { successFunc(); }
                        successFunc = null;
                        failedFunc = null;
                    }
                    else
                    {
                        if (failedFunc != null) { failedFunc(signInResult.Error.FullMessage); }
                        successFunc = null;
                        failedFunc = null;
                    }
                });
            }
        });
    }
}
