// Stand-in for the web shop's payment server, asked in process through UnityWebRequest: no payment is ever made
// here, so every check answers "0" (not paid). Only a test may put in its place a server that answers "1".
using System;

public static class PaymentServer
{
    public static Func<string, string> Answer = address => "0";
}
