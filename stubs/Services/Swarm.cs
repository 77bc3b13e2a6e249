/*
 * Stand-in for the Swarm sign-in and leaderboard service (no server, no accounts): a login dialog
 * that the host answers, login listeners, and leaderboards kept in memory, printing one line for
 * each thing it does.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class Swarm
{
    static bool initialized, loggedIn;
    internal static bool dialogOpen;
    internal static readonly SortedDictionary<int, List<float>> boards = new SortedDictionary<int, List<float>>();

    internal static void Reset()
    {
        initialized = loggedIn = dialogOpen = false;
        boards.Clear();
        SwarmLoginManager.listeners.Clear();
    }

    public static bool isInitialized() => initialized;

    public static bool isLoggedIn() => loggedIn;

    /// <summary>While nobody is logged in, opens the login dialog.</summary>
    public static void init(int applicationId, string applicationKey)
    {
        initialized = true;
        Console.WriteLine("Swarm: initialized for app " + applicationId);
        if (!loggedIn) showLogin();
    }

    public static void showLogin()
    {
        dialogOpen = true;
        Console.WriteLine("Swarm: login dialog opened");
    }

    public static void showLeaderboards()
    {
        Console.WriteLine("Swarm: leaderboards" + (boards.Count == 0 ? " (no scores)" : ""));
        foreach (var board in boards)
            Console.WriteLine("Swarm: board " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
    }

    /// <summary>The host's answer to the open login dialog; every listener hears LOGIN_STARTED and then the outcome.</summary>
    internal static void AnswerLogin(bool logIn)
    {
        if (!dialogOpen)
        {
            Console.WriteLine("Swarm: no login dialog is open");
            return;
        }
        dialogOpen = false;
        loggedIn = logIn;
        Console.WriteLine(logIn ? "Swarm: logged in" : "Swarm: login canceled");
        SwarmLoginManager.Tell(SwarmLoginManager.LOGIN_STARTED);
        SwarmLoginManager.Tell(logIn ? SwarmLoginManager.USER_LOGGED_IN : SwarmLoginManager.LOGIN_CANCELED);
    }
}

public static class SwarmLoginManager
{
    public const int LOGIN_STARTED = 0;
    public const int LOGIN_CANCELED = 1;
    public const int USER_LOGGED_IN = 2;
    public const int USER_LOGGED_OUT = 3;

    public delegate void LoginListener(int status);

    internal static readonly List<LoginListener> listeners = new List<LoginListener>();

    public static void addLoginListener(LoginListener listener) => listeners.Add(listener);

    public static void removeLoginListener(LoginListener listener) => listeners.Remove(listener);

    internal static void Tell(int status)
    {
        foreach (LoginListener listener in listeners.ToArray()) listener(status);
    }
}

public static class SwarmLeaderboard
{
    /// <summary>Kept on the board while logged in, refused otherwise.</summary>
    public static void submitScore(int leaderboardId, float score)
    {
        if (!Swarm.isLoggedIn())
        {
            Console.WriteLine("Swarm: score " + score + " refused, nobody is logged in");
            return;
        }
        if (!Swarm.boards.ContainsKey(leaderboardId)) Swarm.boards[leaderboardId] = new List<float>();
        Swarm.boards[leaderboardId].Add(score);
        Console.WriteLine("Swarm: score " + score + " submitted to board " + leaderboardId);
    }
}
