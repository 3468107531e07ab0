using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: an empty scene, a clock at zero, its own prefs file and data
/// folder, and the game's singletons and shared state cleared.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string m_dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> m_log = new List<string>();
    protected readonly List<string> m_errors = new List<string>();

    protected GameTest()
    {
        Directory.CreateDirectory(m_dir);
        EngineLoop.Reset();
        PlayerPrefs.path = Path.Combine(m_dir, "player.prefs");
        Application.persistentDataPath = m_dir;
        UnityEngine.Random.InitState(1);
        TPDataManager.m_dataManager = null;
        TPUIManager.m_nowUIType = E_UIType.LOGINUI;
        TPCommonManager.s_audioManager = null;
        TPCommonManager.s_isBossStyle = 0;
        TPCommonManager.s_isPlayerNoHit = false;
        TPCommonManager.s_wingmanInfo.Clear();
        TPCommonManager.s_debris.Clear();
        TPCommonManager.s_enemyAliveList.Clear();
        TPBulletManager.m_bulletManager = null;
        TPCreateManager.m_createManager = null;
        Application.logMessageReceived += OnLog;
    }

    /// <summary>Lines that the player prints, such as screens opening and closing.</summary>
    protected readonly List<string> m_printed = new List<string>();

    /// <summary>Starts the program as stubs/Player does, on the prefs given as JSON.</summary>
    protected Host StartGame(string prefs = null)
    {
        if (prefs != null)
        {
            File.WriteAllText(PlayerPrefs.path, prefs);
            PlayerPrefs.path = PlayerPrefs.path;
        }
        Host host = new Host(m_printed.Add);
        host.Start();
        return host;
    }

    /// <summary>Runs the action on a device whose locale writes decimals with a comma.</summary>
    protected static void OnADecimalCommaDevice(Action action)
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            action();
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        m_log.Add(condition);
        if (type == LogType.Error || type == LogType.Exception)
            m_errors.Add(condition + "\n" + stackTrace);
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        Directory.Delete(m_dir, true);
    }
}
