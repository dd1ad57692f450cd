// Stand-in for the app store: the page is not opened; the address asked for is printed.
using System;

namespace GooglePlay
{
    public static class Store
    {
        public static void Open(string address)
        {
            Console.WriteLine("store: open " + address);
        }
    }
}
