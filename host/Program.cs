// The start: a console host doing Unity's part. It builds the objects of each scene in place of
// scene files, runs frames through the engine stand-in, takes typed commands standing for taps
// and prints the screen.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Everything runs on the one console thread, and every command is followed by framesPerCommand
/// frames, so the Start, Update and coroutine steps it triggers have run before the screen is
/// printed.
/// </summary>
public static class Program
{
    /// <summary>
    /// Three seconds of frames after each command.
    /// </summary>
    private const int framesPerCommand = 180;

    /// <summary>
    /// With no argument the game starts in Personalizacion. An unknown scene name only logs an
    /// error from SceneManager.LoadScene and leaves just the persistent objects. Input ends when
    /// ReadLine returns null at the end of the stream.
    /// </summary>
    public static void Main(string[] args)
    {
        // Must come before the first LoadScene, which destroys every root object not marked by
        // DontDestroyOnLoad (GameManager's and SceneLoader's Awake mark theirs) and then sends
        // OnLevelWasLoaded to the kept ones.
        BuildPersistentObjects();
        // LoadScene only knows registered names; for any other name it logs an error and builds
        // nothing.
        RegisterScenes();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Personalizacion");
        Engine.RunFrames(framesPerCommand);
        PrintScreen();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines run no frames and print nothing.
            if (line.Trim().Length > 0)
            {
                Execute(line.Trim());
                Engine.RunFrames(framesPerCommand);
                PrintScreen();
            }
        }
    }

    /// <summary>
    /// The objects that the first scene keeps for the whole game.
    /// </summary>
    public static void BuildPersistentObjects()
    {
        // The object is active, so AddComponent sends Awake at once, and GameManager.Instance with
        // its loaded player exists before any scene script runs.
        new GameObject("GameManager").AddComponent<GameManager>();

        GameObject sceneLoader = new GameObject("SceneLoader");
        // Kept inactive so SceneLoader's Awake waits until loadingScreen is assigned;
        // SetActive(true) below then sends Awake and OnEnable, while the loading screen stays
        // hidden because its own activeSelf is false.
        sceneLoader.SetActive(false);
        GameObject loadingScreen = Crear("LoadingScreen", sceneLoader);
        loadingScreen.AddComponent<Text>().text = "Loading...";
        loadingScreen.SetActive(false);
        sceneLoader.AddComponent<SceneLoader>().loadingScreen = loadingScreen;
        sceneLoader.SetActive(true);

        new GameObject("MacroAdsManager").AddComponent<MacroAdsManager>();
        new GameObject("GPGSManager").AddComponent<GPGSManager>();
    }

    public static void RegisterScenes()
    {
        Engine.RegisterScene("Personalizacion", BuildPersonalizacion);
        Engine.RegisterScene("Home", BuildHome);
    }

    /// <summary>
    /// A scene is built under an inactive Canvas, its fields set, then activated.
    /// </summary>
    private static void BuildPersonalizacion()
    {
        // Behaviours added under the inactive canvas get no Awake or OnEnable until
        // SetActive(true) at the end, so every public field is set before their first message.
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);

        GameObject portero = Crear("Portero", canvas);
        EquiparPortero equipar = portero.AddComponent<EquiparPortero>();
        equipar.nombre = Crear("Nombre", portero).AddComponent<Text>();
        equipar.dorsal = Crear("Dorsal", portero).AddComponent<Text>();
        // Three skins, so ChangeSkin wraps modulo 3: going back from skin 0 gives (-1 + 3) % 3 =
        // 2.
        equipar.pieles = new Texture[] { new Texture2D(), new Texture2D(), new Texture2D() };
        Crear("Personalizacion", canvas).AddComponent<Personalizacion>().portero = equipar;

        canvas.SetActive(true);
    }

    private static void BuildHome()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);

        GameObject botonBolsas = Crear("BotonBolsas", canvas);
        botonBolsas.transform.position = new Vector3(-300, -700, 0);
        GameObject compraBolsas = Crear("CompraBolsas", canvas);
        // Children created inactive stay asleep when the canvas activates, because Engine.Changed
        // only descends into children whose activeSelf is true.
        compraBolsas.SetActive(false);

        GameObject panel = Crear("PanelBolsas", canvas);
        // PanelAbrirBolsas and AbrirBolsa below get their Awake only once this panel is shown.
        panel.SetActive(false);
        GameObject abrirBolsas = Crear("AbrirBolsas", panel);
        PanelAbrirBolsas panelAbrirBolsas = abrirBolsas.AddComponent<PanelAbrirBolsas>();
        // Four slots each, matching the four bag counts Player keeps.
        panelAbrirBolsas.textosCantidadBolsas = new Text[4];
        panelAbrirBolsas.tapaderas = new GameObject[4];
        for (int i = 0; i < 4; ++i)
        {
            panelAbrirBolsas.textosCantidadBolsas[i] = Crear("Bolsas" + i, abrirBolsas).AddComponent<Text>();
            panelAbrirBolsas.tapaderas[i] = Crear("Tapadera" + i, abrirBolsas);
        }
        panelAbrirBolsas.bolsa = abrirBolsas.AddComponent<AbrirBolsa>();
        panelAbrirBolsas.panelCompraBolsas = compraBolsas;
        panelAbrirBolsas.cancelButton = Crear("Cancelar", abrirBolsas).AddComponent<Button>();
        panelAbrirBolsas.botonAbrirPanel = botonBolsas.transform;
        abrirBolsas.AddComponent<Animation>();

        GameObject pausa = Crear("Pausa", canvas);
        pausa.AddComponent<pauseScript>().pauseimage = Crear("ImagenPausa", pausa).AddComponent<Image>();

        GameObject botBar = Crear("BotBar", canvas);
        botBar.transform.position = new Vector3(0, -800, 0);
        botBar.AddComponent<BotBarControl>();
        MoveObjectTo bolsa = Crear("Bolsa", canvas).AddComponent<MoveObjectTo>();
        bolsa.speed = 1;
        bolsa.Destination = botBar;
        bolsa.botbarControl = true;

        GameObject levelSelector = Crear("LevelSelector", canvas);
        levelSelector.transform.position = new Vector3(0, 300, 0);
        MoveObjectTo guante = Crear("Guante", canvas).AddComponent<MoveObjectTo>();
        guante.speed = 1;
        guante.Destination = levelSelector;
        // The glove is given the level selector's LevelSelectorUI, whose GuanteDestroyed clears
        // its animationPlaying.
        guante.partiaso = levelSelector.AddComponent<LevelSelectorUI>();
        guante.lvSelectUIController = true;

        canvas.SetActive(true);
    }

    /// <summary>
    /// The object starts as an active root and is then moved under parent; the parent setter runs
    /// Engine.Changed, so components added later wake only if the whole parent chain is active.
    /// </summary>
    private static GameObject Crear(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// OBJECT METHOD [VALUE]: calls METHOD on the scripts of OBJECT, as a button or input field of
    /// the scene would, with VALUE converted to its parameter.
    /// </summary>
    public static void Execute(string line)
    {
        // At most three parts, so the value keeps its spaces: "Portero CambiarNombre El Muro"
        // gives the value "El Muro".
        string[] words = line.Split(' ', 3);
        // Inactive objects are found too, as scene buttons can target them.
        GameObject target = Engine.FindAny(words[0]);
        if (target == null || words.Length < 2)
        {
            Console.WriteLine(target == null ? "No object named " + words[0] : "Usage: OBJECT METHOD [VALUE]");
            return;
        }
        bool found = false;
        // Each script on the object is tried. A script matches when it has a public instance
        // method of that name taking no parameter when no value was typed, or one parameter when a
        // value was.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance);
            if (method == null || method.GetParameters().Length != words.Length - 2)
            {
                continue;
            }
            // Set before the call, so a method that throws still counts as found and only its
            // exception is logged.
            found = true;
            try
            {
                // The text is converted to the parameter's type with the invariant culture:
                // "AbrirBolsas ChangeTier 2" passes the int 2. Text that will not convert throws
                // and is logged by the catch below.
                object[] values = words.Length > 2 ? new[] { Convert.ChangeType(words[2], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null;
                method.Invoke(script, values);
            }
            catch (Exception e)
            {
                // The reflected call wraps the script's exception in a TargetInvocationException;
                // unwrapping it logs the script's own error.
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
        }
        if (!found)
        {
            Console.WriteLine(words[0] + " has no method " + words[1] + (words.Length > 2 ? " taking a value" : ""));
        }
    }

    /// <summary>
    /// Each active object, indented under its parent, with its Text and its position and scale
    /// where they are not the defaults.
    /// </summary>
    public static void PrintScreen()
    {
        // Only components of objects active in the hierarchy are returned, so inactive roots and
        // everything under them are left out; roots print in creation order.
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
        foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (transform.parent == null)
            {
                Print(transform, "");
            }
        }
    }

    private static void Print(Transform transform, string indent)
    {
        // The parent is active here, so a child's own activeSelf decides whether it is shown.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        string line = indent + transform.gameObject.name;
        Text text = transform.GetComponent<Text>();
        if (text != null)
        {
            line += ": \"" + text.text + "\"";
        }
        // Compared as printed text, so a value whose printed form matches the default's is left
        // out.
        if (transform.position.ToString() != Vector3.zero.ToString())
        {
            line += " position " + transform.position;
        }
        if (transform.localScale.ToString() != Vector3.one.ToString())
        {
            line += " scale " + transform.localScale;
        }
        Console.WriteLine(line);
        // Children print in the order they were parented.
        for (int i = 0; i < transform.childCount; ++i)
        {
            Print(transform.GetChild(i), indent + "  ");
        }
    }
}
