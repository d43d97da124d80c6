/*
 * Runs the player from the console. A reader thread feeds standard input lines into a queue. The
 * main thread steps frames at a fixed 1/60 s and prints screen changes after each one. It takes at
 * most one command per frame, once any earlier `wait` has passed. The loop ends when quit is
 * requested, or when input has ended and the queue is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TorlaNor.Player
{
    /// <summary>
    /// The start: does the Unity player's part. It loads the first scene (the licence dialog),
    /// runs frames in real time, prints the screen's changed texts and takes typed input.
    /// </summary>
    public static class Program
    {
        private const float FRAME_SECONDS = 1f / 60f;

        public static int Main(string[] args)
        {
            var input = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    input.Add(line);
                }
                // This marks the end of input, so the main loop can stop once the remaining lines
                // are taken.
                input.CompleteAdding();
            });
            // As a background thread, a ReadLine still blocked on input doesn't keep the process
            // alive after Main returns.
            reader.IsBackground = true;
            reader.Start();

            Scenes.Register();
            SceneManager.LoadScene(Scenes.LICENCE);

            var screen = new Screen(Console.Out);
            var commands = new Commands();
            var clock = Stopwatch.StartNew();
            // Clock time in seconds before which no command is taken; 0 lets the first line run at
            // once.
            var waitUntil = 0.0;
            while (!PlayerLoop.QuitRequested)
            {
                var frameStart = clock.Elapsed.TotalSeconds;
                PlayerLoop.Frame(FRAME_SECONDS);
                screen.Print();
                if (clock.Elapsed.TotalSeconds >= waitUntil)
                {
                    if (input.TryTake(out var line))
                    {
                        // A `wait 0.5` at t=2.0 sets this to 2.5, so about 30 frames run without
                        // taking input. Other commands return 0, and the next line runs on the
                        // next frame.
                        waitUntil = clock.Elapsed.TotalSeconds + commands.Run(line);
                    }
                    else if (input.IsCompleted)
                    {
                        break;
                    }
                }
                // Sleeps for what is left of the frame: a frame that took 0.010 s sleeps about
                // 0.0067 s, and a slower frame doesn't sleep.
                var rest = FRAME_SECONDS - (clock.Elapsed.TotalSeconds - frameStart);
                if (rest > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(rest));
                }
            }
            PlayerLoop.Quit();
            // One last print after quitting shows texts the quit itself changed.
            screen.Print();
            return 0;
        }
    }
}
