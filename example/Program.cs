/*
 * Plays the engine's role for Test: builds a Test object with TextMesh children Output1 to
 * Output3, runs Start once and then 600 fixed steps, and returns the three texts, which Main
 * prints.
 */
using System;
using System.Reflection;
using UnityEngine;

// Does the engine's part: lays out the scene that Test.cs expects, then calls Start and FixedUpdate.
public static class Program
{
    const int FixedSteps = 600;

    public static string[] Run()
    {
        Test test = new GameObject("Test").AddComponent<Test>();
        TextMesh[] outputs = new TextMesh[3];
        for (int i = 0; i < outputs.Length; i++)
        {
            GameObject output = new GameObject("Output" + (i + 1));
            output.transform.parent = test.transform;
            outputs[i] = output.AddComponent<TextMesh>();
        }
        Call(test, "Start");
        for (int step = 0; step < FixedSteps; step++) Call(test, "FixedUpdate");
        return Array.ConvertAll(outputs, output => output.text);
    }

    /// <summary>
    /// Looks up only non-public instance methods, so a missing or public one gives null and Invoke
    /// then throws.
    /// </summary>
    static void Call(Test test, string method) =>
        typeof(Test).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(test, null);

    static void Main()
    {
        string[] texts = Run();
        for (int i = 0; i < texts.Length; i++) Console.WriteLine("Output" + (i + 1) + ":" + texts[i] + "\n");
    }
}
