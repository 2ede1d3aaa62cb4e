// The host's part: plays the engine's frames over the levels that Scene builds in code.
using System;
using UnityEngine;

Engine.Reset();
Scene.Boot();
Engine.Frame();
Console.WriteLine("boot: level " + Application.loadedLevel + " loaded");
Scene.Level1();

var intro = (waitFinishAnimation)GameObject.Find("isla_faro_v6").GetComponent("waitFinishAnimation");
int frames = 0;
while (!intro.playedOnce) { Engine.Frame(); frames++; }
Console.WriteLine($"intro: \"Take 001\" played in {frames} frames ({Time.time:F2} s)");
Engine.Frames(200);

// The play button slides up toward the centre of the screen; click its middle.
Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
Input.SetMouseButton(0, true);
Engine.Frame();
Input.SetMouseButton(0, false);
Engine.Frame();
Console.WriteLine("play pressed: " + intro.playPressed);
Engine.Frame();
Console.WriteLine("camera switched: initial " + (intro.cameraInicial.camera.enabled ? "on" : "off") + ", camera3PV " + (intro.camera3PV.camera.enabled ? "on" : "off"));

GameObject boat = GameObject.FindWithTag("CaptainBoat");
Vector3 start = boat.transform.position;
gUIlast.currentVelocity = "Moderate";
gUIlast.currentSpeed = -5;
Engine.Frames(150);
Console.WriteLine($"sailed 3 s at Moderate: boat from {start} to {boat.transform.position}, speed {boat.rigidbody.velocity.magnitude:F2}");
