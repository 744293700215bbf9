/*
 * Runs the example agent as a Mono process of its own against local RTSP and HTTP cameras on fixed
 * ports, and opens each configured camera from this process through the streaming client.
 * AgentFolder, StartAgent and StopAgent are internal so other tests can start and stop the same
 * agent, and StartAgent blocks until the agent prints its start line. Open connects to one camera,
 * waits for three frames and checks that the camera served a single stream. It then disconnects
 * and waits for that stream to end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CameraStandIn;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Enterprise.Services.Common.Helpers;
using Syravex.VideoSolutions.Security;
using Xunit;

namespace Syravex.Tests.StreamingService
{
    /// <summary>
    /// The README's streaming example: the example agent runs as a process of its own on
    /// Streaming.vvs.config against the camera stand-in (127.0.0.1:8554 and :8080), and a client in
    /// this process opens each camera's stream through it with 051's StreamConsumer.
    /// </summary>
    public class AgentStreamingTests
    {
        /// <summary>The folder start.sh runs the example agent in (examples/Agent/bin/Debug/net48).</summary>
        internal static string AgentFolder()
        {
            // Walks up from the test's base folder, so the built agent is found from any output
            // depth; the nearest folder holding Agent.exe wins.
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string folder = Path.Combine(dir.FullName, "examples", "Agent", "bin", "Debug", "net48");
                if (File.Exists(Path.Combine(folder, "Agent.exe"))) return folder;
            }
            throw new DirectoryNotFoundException("examples/Agent is not built");
        }

        /// <summary>
        /// Starts Agent.exe in its folder on that vvs.config (with those environment variables)
        /// and waits until it runs its services.
        /// </summary>
        internal static Process StartAgent(string vvsConfig, params string[] environment)
        {
            // Standard input is redirected so StopAgent can send Enter, and output is redirected
            // so the start line can be seen.
            var info = new ProcessStartInfo("mono", "Agent.exe " + vvsConfig)
            {
                WorkingDirectory = AgentFolder(), UseShellExecute = false,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Variables come as name, value pairs; a trailing name without a value is skipped, so
            // ("A", "1", "B") sets only A.
            for (int i = 0; i + 1 < environment.Length; i += 2) info.EnvironmentVariables[environment[i]] = environment[i + 1];
            Process agent = Process.Start(info);
            var running = new ManualResetEvent(false);
            // Any output line beginning with "Agent " counts as the sign that the agent is
            // running.
            agent.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("Agent ")) running.Set(); };
            // The agent's errors are echoed to this process's error output, so they appear beside
            // a failing test.
            agent.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("agent: " + e.Data); };
            agent.BeginOutputReadLine();
            agent.BeginErrorReadLine();
            Assert.True(running.WaitOne(TimeSpan.FromSeconds(60)), "the agent did not start");
            return agent;
        }

        /// <summary>Stops the agent as its user does (Enter).</summary>
        internal static void StopAgent(Process agent)
        {
            agent.StandardInput.WriteLine();
            // Enter is the agent's stop key; if the agent hasn't exited within twenty seconds it
            // is killed, so the fixed ports are free for the next start.
            if (!agent.WaitForExit(20000)) agent.Kill();
            agent.Dispose();
        }

        private static void Open(Site site, string camera, Func<int> cameraStreams)
        {
            var frames = new List<int>();
            var enough = new ManualResetEvent(false);
            StreamConsumer consumer = new StreamConsumer();
            Assert.True(consumer.Init(site, true));
            consumer.OnReceiveData += (data, info) =>
            {
                lock (frames)
                {
                    frames.Add(data.Length);
                    if (frames.Count == 3) enough.Set();
                }
            };
            Assert.Equal(StreamConsumer.ConnectionErrorCodes.Sucess, consumer.ConnectEx(camera, null, null, null));
            Assert.True(consumer.StartListen());
            Assert.True(enough.WaitOne(TimeSpan.FromSeconds(10)), camera + ": frames received: " + frames.Count);
            // While this client watches, the camera serves exactly one stream.
            Assert.Equal(1, cameraStreams());

            Assert.True(consumer.Disconnect());
            // The camera's stream may still be open after Disconnect returns, so up to five
            // seconds are given for its count to reach zero.
            for (int i = 0; i < 50 && cameraStreams() > 0; i++) Thread.Sleep(100);
            Assert.Equal(0, cameraStreams());
            consumer.Dispose();
        }

        [Fact]
        public void ClientInAnotherProcessOpensEachCameraThroughTheRunningAgent_AndAnUnknownCameraIsRefused()
        {
            // int.MaxValue frames keep the cameras sending for the whole test.
            using (var rtsp = new RtspCamera("live/main", int.MaxValue, 8554))
            using (var http = new HttpCamera("GetStream.cgi", int.MaxValue, 8080))
            {
                Process agent = StartAgent("Streaming.vvs.config");
                try
                {
                    Site site = Site.Create(new[] { new Uri("tcp://127.0.0.1:8730/") });
                    site.Identity = new SyravexIdentity("operator", Guid.NewGuid(), null, true);

                    // The three cameras of StreamingSources.xml: RTSP unicast, MJPEG over HTTP, RTSP multicast.
                    Open(site, "0F4D2A10-5B7E-4C1A-9D3E-000000000001", () => rtsp.ActiveStreams);
                    Open(site, "0F4D2A10-5B7E-4C1A-9D3E-000000000002", () => http.ActiveStreams);
                    Open(site, "0F4D2A10-5B7E-4C1A-9D3E-000000000003", () => rtsp.ActiveStreams);
                    // Eight requests in all across the two RTSP opens, and a single HTTP request
                    // for the MJPEG stream.
                    Assert.Equal(8, rtsp.Requests.Length);
                    Assert.Single(http.Requests);

                    StreamConsumer unknown = new StreamConsumer();
                    Assert.True(unknown.Init(site, true));
                    // A random id matches no configured camera, and the agent answers
                    // DeviceOffline.
                    Assert.Equal(StreamConsumer.ConnectionErrorCodes.DeviceOffline, unknown.ConnectEx(Guid.NewGuid().ToString(), null, null, null));
                    unknown.Dispose();
                }
                finally
                {
                    StopAgent(agent);
                }
            }
        }
    }
}
