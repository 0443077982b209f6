using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Xunit;

namespace ConsoleApplication2
{
    // Plays the built Task_1.exe under mono in a terminal made by script, as a user would
    class Game : IDisposable
    {
        Process process;
        StringBuilder output = new StringBuilder();
        int position = 0;

        public Game()
        {
            string exe = AppContext.BaseDirectory.Replace("Task_1.Tests", "Task_1").Replace("net10.0", "net48") + "Task_1.exe";
            ProcessStartInfo info = new ProcessStartInfo("script", "-qfec \"mono '" + exe + "'\" /dev/null");
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.StandardOutputEncoding = Encoding.UTF8;
            info.Environment["LANG"] = "C.UTF-8";
            info.Environment["TERM"] = "xterm";
            process = Process.Start(info);
            new Thread(Read).Start();
        }

        void Read()
        {
            char[] buffer = new char[256];
            int n;
            while ((n = process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (output)
                {
                    output.Append(buffer, 0, n);
                }
            }
        }

        // Waits for one of the texts after what was read before, and returns it
        public string Next(params string[] texts)
        {
            for (int wait = 0; wait < 200; wait++)
            {
                lock (output)
                {
                    foreach (string text in texts)
                    {
                        int at = output.ToString().IndexOf(text, position);
                        if (at >= 0)
                        {
                            position = at + text.Length;
                            return text;
                        }
                    }
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("No " + string.Join(" or ", texts) + " in:\n" + output);
        }

        public void Send(string keys)
        {
            process.StandardInput.Write(keys);
            process.StandardInput.Flush();
        }

        public int ExitCode()
        {
            Assert.True(process.WaitForExit(10000));
            return process.ExitCode;
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill(true);
        }
    }

    public class GameTests
    {
        [Fact]
        public void LoseAndQuit()
        {
            using (Game game = new Game())
            {
                game.Next("Введите уровень сложности");
                game.Send("10\r");
                game.Next("Дано 3 попытки.");
                for (int i = 1; i <= 3; i++)
                {
                    game.Next(i + " попытка: ");
                    game.Send("0\r");
                    Assert.Equal("Меньше!", game.Next("Меньше!", "Больше!", "Ты победил!!!"));
                }
                game.Next("Ты проиграл!!!");
                game.Next("Сыграете еще разок?");
                game.Send("n");
                Assert.Equal(0, game.ExitCode());
            }
        }

        [Fact]
        public void WinAndPlayAgain()
        {
            using (Game game = new Game())
            {
                string result = "";
                for (int round = 0; round < 5 && result != "Ты победил!!!"; round++)
                {
                    game.Next("Введите уровень сложности");
                    game.Send("16\r");
                    game.Next("Дано 4 попытки.");
                    int low = 1, high = 16;
                    for (int i = 0; i < 4 && result != "Ты победил!!!"; i++)
                    {
                        int guess = (low + high) / 2;
                        game.Next("попытка: ");
                        game.Send(guess + "\r");
                        result = game.Next("Меньше!", "Больше!", "Ты победил!!!");
                        if (result == "Меньше!")
                            low = guess + 1;
                        if (result == "Больше!")
                            high = guess - 1;
                    }
                    game.Next("Сыграете еще разок?");
                    game.Send("y");
                }
                Assert.Equal("Ты победил!!!", result);
                game.Next("Введите уровень сложности");
            }
        }

        [Fact]
        public void GiveUp()
        {
            using (Game game = new Game())
            {
                game.Next("Введите уровень сложности");
                game.Send("100\r");
                game.Next("Дано 6 попыток.");
                game.Next("1 попытка: ");
                game.Send("\r");
                game.Next("Сдаетесь?");
                game.Send("n");
                game.Next("1 попытка: ");
                game.Send("\r");
                game.Next("Сдаетесь?");
                game.Send("y");
                Assert.Equal("Сыграете еще разок?", game.Next("Ты проиграл!!!", "Сыграете еще разок?"));
            }
        }
    }
}
