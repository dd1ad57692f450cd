// Stand-in for the ad service: no ad is shown; each request is printed.
using System;

namespace GooglePlay
{
    public static class Ads
    {
        public static void Request(string what)
        {
            Console.WriteLine("ads: " + what);
        }
    }
}
