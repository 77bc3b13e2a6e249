/*
 * Stand-in for the Heyzap check-in service (nothing is sent): it prints the check-in.
 */
using System;

public static class HeyzapLib
{
    public static void checkin() => Console.WriteLine("Heyzap: checked in");
}
