/*
 * Entry point; Main runs single-threaded apartment and does nothing.
 */
using System;

namespace VikingEngine
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
        }
    }
}
