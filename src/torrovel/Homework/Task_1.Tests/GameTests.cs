/*
 * Plays the number guessing game end to end and checks its prompts and verdicts. The constructor
 * starts one game per test. Next appends the game's output to the shared output field one
 * character at a time, and Answer waits for a prompt before typing keys. Each test must wait for
 * prompts in the order the game prints them, and Dispose kills the processes afterwards.
 */
using System;
using System.Diagnostics;
using Xunit;

namespace ConsoleApplication2
{
    // Each test plays the built Task_1.exe under mono in a terminal made by script, as a user would
    public class GameTests : IDisposable
    {
        Process game;
        string output = "";

        public GameTests()
        {
            // Swaps project folder and framework in the test output path, so a directory ending in
            // Task_1.Tests/.../net10.0/ becomes Task_1/.../net48/Task_1.exe.
            string exe = AppContext.BaseDirectory.Replace("Task_1.Tests", "Task_1").Replace("net10.0", "net48") + "Task_1.exe";
            // Under a 30 second timeout, script runs mono in a pseudo-terminal, flushing output as
            // it comes and returning the game's exit code, which LoseAndQuit checks.
            ProcessStartInfo info = new ProcessStartInfo("timeout", "30 script -qfec \"mono '" + exe + "'\" /dev/null");
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.Environment["LANG"] = "C.UTF-8";
            info.Environment["TERM"] = "xterm";
            game = Process.Start(info);
        }

        public void Dispose()
        {
            // Kills the whole tree: timeout, script and mono.
            game.Kill(true);
        }

        // Reads what the game writes until it ends with one of the texts, and returns that text
        string Next(params string[] texts)
        {
            while (true)
            {
                foreach (string text in texts)
                    if (output.EndsWith(text))
                        return text;
                // Reading single characters stops right after a prompt instead of blocking on
                // output that only follows an answer.
                int c = game.StandardOutput.Read();
                // Read returns -1 once the stream ends; the failure message shows the output so
                // far.
                Assert.True(c >= 0, "No " + texts[0] + " in:\n" + output);
                output += (char)c;
            }
        }

        void Answer(string prompt, string keys)
        {
            Next(prompt);
            game.StandardInput.Write(keys);
            game.StandardInput.Flush();
        }

        [Fact]
        public void LoseAndQuit()
        {
            Answer("Введите уровень сложности", "10\r");
            Next("Дано 3 попытки.");
            string[] guesses = { "0", "11", "0" };
            for (int i = 0; i < 3; i++)
            {
                Answer(i + 1 + " попытка: ", guesses[i] + "\r");
                // The test expects 0 to draw "Меньше!" and 11 to draw "Больше!", so no try can
                // win.
                Assert.Equal(guesses[i] == "0" ? "Меньше!" : "Больше!", Next("Меньше!", "Больше!", "Ты победил!!!"));
            }
            Next("Ты проиграл!!!");
            Answer("Сыграете еще разок?", "n");
            game.WaitForExit();
            Assert.Equal(0, game.ExitCode);
        }

        [Fact]
        public void WinAndPlayAgain()
        {
            string result = "";
            for (int round = 0; round < 5 && result != "Ты победил!!!"; round++)
            {
                Answer("Введите уровень сложности", "16\r");
                Next("Дано 4 попытки.");
                int low = 1, high = 16;
                for (int i = 0; i < 4 && result != "Ты победил!!!"; i++)
                {
                    // Four halvings cover only 15 of the 16 values; with secret 16 the guesses are
                    // 8, 12, 14 and 15, so several rounds are allowed.
                    int guess = (low + high) / 2;
                    Answer("попытка: ", guess + "\r");
                    result = Next("Меньше!", "Больше!", "Ты победил!!!");
                    if (result == "Меньше!")
                        low = guess + 1;
                    if (result == "Больше!")
                        high = guess - 1;
                }
                Answer("Сыграете еще разок?", "y");
            }
            Assert.Equal("Ты победил!!!", result);
            Next("Введите уровень сложности");
        }

        [Fact]
        public void GiveUp()
        {
            Answer("Введите уровень сложности", "100\r");
            Next("Дано 6 попыток.");
            Answer("1 попытка: ", "\r");
            Answer("Сдаетесь?", "n");
            Answer("1 попытка: ", "\r");
            Answer("Сдаетесь?", "y");
            // Next returns whichever text arrives first, so giving up must reach the replay prompt
            // without printing the loss message.
            Assert.Equal("Сыграете еще разок?", Next("Ты проиграл!!!", "Сыграете еще разок?"));
        }
    }
}
