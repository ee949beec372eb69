// The start: does the engine's part. It builds the scene, sends Start once, then Update on every
// frame, and presses the two buttons from the keyboard.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each pass of the loop below stands for one frame: every text gets Update and prints its string,
/// then the program blocks on one line of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The object is named "SystemManager", the same name the text test gives its evolution
        // object.
        GameObject systemManager = new GameObject("SystemManager");
        EvolutionGrifo evolution = systemManager.AddComponent<EvolutionGrifo>();
        GameObject[] texts = new GameObject[3];
        string[] shown = { "generation", "fitness", "grifos" };
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i] = new GameObject("Text " + shown[i]);
            texts[i].AddComponent<Text>();
            texts[i].AddComponent<TextManagerGrifo>().showedElement = shown[i];
        }

        // Start goes to the manager before any text object, the same order the text test uses.
        systemManager.SendMessage("Start");
        foreach (GameObject text in texts) text.SendMessage("Start");

        while (true)
        {
            foreach (GameObject text in texts)
            {
                text.SendMessage("Update");
                Console.WriteLine(text.GetComponent<Text>().text);
            }
            Console.WriteLine("[Enter or n] next generation, [r] repeat, [q] quit");
            string line = Console.ReadLine();
            // ReadLine returns null when input ends, so closing standard input quits just like q.
            if (line == null || line == "q") return;
            // An empty line counts as n, so Enter alone breeds the next generation. Any other
            // input changes nothing, and the same texts print again.
            if (line == "" || line == "n") evolution.IncreaseGeneration();
            else if (line == "r") evolution.Repeat();
        }
    }
}
