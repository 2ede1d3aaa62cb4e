// The host's part: plays the engine's frames over a scene built in code.
using System;
using UnityEngine;

Engine.Reset();
new GameObject("Boot").AddComponent<LoadGame>();
Engine.Frame();
Console.WriteLine("boot: level " + Application.loadedLevel + " loaded");
