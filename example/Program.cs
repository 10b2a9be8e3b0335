// The start. It does Unity's part and no more: builds the kernel scene in code (the kernel with
// every system loader of the game, the scene service and the kernel scene's entities) and runs the
// frame loop until Application.Quit().
using System;
using System.Linq;
using GAME;
using uFrame.Kernel;
using UnityEngine;

public static class KernelScene
{
    public const int DefaultLobbyPort = 5129;

    /// <summary>The kernel scene, with the ServerConnector pointed at the lobby at address:port.</summary>
    public static GameObject Build(string address, int port)
    {
        var kernel = new GameObject("uFrameKernel");
        kernel.AddComponent<SceneManagementService>();
        // UserSystem keeps the player's data, so it comes first and the views read the data it has merged.
        foreach (var loader in typeof(CmdSystemLoader).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(SystemLoader)))
                     .OrderBy(t => t != typeof(UserSystemLoader)).ThenBy(t => t.Name))
            new GameObject(loader.Name) { transform = { parent = kernel.transform } }.AddComponent(loader);
        kernel.AddComponent<uFrameKernel>();

        new GameObject("SceneLoader").AddComponent<SceneLoader>().sceneName = "LoginScene";
        var connector = new GameObject("ServerConnector").AddComponent<ServerConnector>();
        connector.address = address;
        connector.port = port;
        var connecting = new GameObject("Connecting");
        connecting.AddComponent<VisibleComponent>();
        connecting.AddComponent<Connecting>().duration = 1f;
        var loading = new GameObject("Loading");
        loading.AddComponent<VisibleComponent>();
        loading.AddComponent<Loading>().duration = 1f;
        var me = new GameObject("Me");
        me.AddComponent<Me>();
        me.AddComponent<KeyDownDispatcher>();
        return kernel;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        string address = args.Length > 0 ? args[0] : "127.0.0.1";
        int port = args.Length > 1 ? int.Parse(args[1]) : KernelScene.DefaultLobbyPort;
        KernelScene.Build(address, port);
        PlayerLoop.Run();
    }
}
