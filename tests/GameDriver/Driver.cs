// Test driver: starts the example in a fresh process after the test's own call has set what an
// SDK stand-in answers (login=N, pay=N, share=N).
public static class Driver
{
    public static int Main(string[] args)
    {
        foreach (string arg in args)
        {
            string[] pair = arg.Split('=');
            int code = int.Parse(pair[1]);
            if (pair[0] == "login") anysdk.AnySDKUser.LoginCode = code;
            if (pair[0] == "pay") anysdk.AnySDKIAP.PayCode = code;
            if (pair[0] == "share") anysdk.AnySDKShare.ShareCode = code;
        }
        return Program.Main();
    }
}
