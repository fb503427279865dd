/*
 * Runs Program end to end under two GAME_SERVER_ENDPOINTS settings and checks the three output
 * texts. With the variable cleared, the default endpoint lets all three tests end in success. With
 * only ports 80 and 443, the log must show both endpoints being filtered and test 1 must still
 * succeed. Tests 2 and 3 must each show an error line and end in exactly one failure line.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ConnectingTests
{
    [Fact]
    public void AllThreeTestsPassOnTheDefaultEndpoint()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_ENDPOINTS", null);
        string[] outputs = Program.Run();
        Assert.EndsWith("\nTest 1 Success...", outputs[0]);
        Assert.EndsWith("\nRoom Created! Test 2 Success.", outputs[1]);
        Assert.EndsWith("\nJoining Room...\nRoom Joined! Test 3 Success", outputs[2]);
    }

    [Fact]
    public void WebPortEndpointsAreFilteredSoJoinsFailAndTimeOut()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_ENDPOINTS", "127.0.0.1:80,127.0.0.1:443");
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(log);
        string[] outputs;
        try { outputs = Program.Run(); }
        finally
        {
            // Restoring these in finally keeps a throwing Run from leaving the console redirected
            // or the variable set for the other test.
            Console.SetOut(stdout);
            Environment.SetEnvironmentVariable("GAME_SERVER_ENDPOINTS", null);
        }
        Assert.Contains("Filtering 127.0.0.1 : 80", log.ToString());
        Assert.Contains("Filtering 127.0.0.1 : 443", log.ToString());
        Assert.EndsWith("\nTest 1 Success...", outputs[0]);
        for (int test = 2; test <= 3; test++)
        {
            string[] lines = outputs[test - 1].Split('\n');
            string join = test == 2 ? "CreateJoinRoom" : "JoinRoom";
            Assert.Contains(lines, line => line.StartsWith("Test " + test + " Fail. " + join + " Error: "));
            Assert.Equal("Test " + test + " Fail.", lines.Last());
            Assert.Single(lines, "Test " + test + " Fail.");
        }
    }
}
