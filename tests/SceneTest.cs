using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and empty PlayerPrefs, and drives the example's own scenes.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
    }

    public void Dispose() => Host.Reset();

    protected static GameObject Find(string path) => GameObject.Find(path) ?? throw new Exception("no object " + path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static string Text(string path) => Get<Text>(path).text;
    protected static void Click(string path) => Host.Click(Find(path));
    protected static bool Logged(string line) => Host.Log.Contains(line);
}
