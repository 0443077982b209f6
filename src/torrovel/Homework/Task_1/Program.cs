/*
 * Runs a console number-guessing game: each round reads a difficulty maximum, hides a random
 * number from 1 to that maximum, and allows a number of guesses equal to the whole part of its
 * base-2 logarithm. After each wrong guess it prints a colored hint, and an empty entry offers to
 * give up. The outer loop repeats rounds while the player answers y.
 */
using System;



namespace ConsoleApplication2
{

  
    class Program
    {
        static void Main(string[] args)
        {
            char play = 'y';


            Random rand = new Random();

            int maximum = 10, number, ai_number = 0, count = 0, i = 0;
            
                int suffixIndex;

                string str = "";


            string[] attempt = { "ка", "ки", "ок" };

            
            Console.Title = "Guess!!!";
            // Resizing the window and buffer is limited to Windows because these setters are not
            // supported on other platforms.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Console.WindowWidth = 50;
                Console.WindowHeight = 40;
                Console.BufferWidth = 50;
                Console.BufferHeight = 40;
            }

            while (play == 'y')
            {
                Console.WriteLine();
                Console.Write("Введите уровень сложности (от 10 и выше): ");

                str = Console.ReadLine();
                maximum = Convert.ToInt32(str);

                // The cast truncates, so 10 gives 3 attempts and 100 gives 6.
                count = (int)Math.Log(maximum, 2);

                // Chooses the grammatical ending of the word printed next to the count from its
                // last digit; for example, 3 selects index 1 and 6 selects index 2.
                switch(count%10)
                {
                    case 1:
                        suffixIndex = 0;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        suffixIndex = 1;
                        break;
                    default:
                        suffixIndex = 2;
                        break;

                }

                Console.WriteLine("-----------------------------------------\nДано {0} попыт{1}.\n", count, attempt[suffixIndex]);

                // Next(maximum) returns 0 to maximum-1, so adding 1 shifts the target into the
                // range 1 to maximum.
                ai_number = rand.Next(maximum) + 1;

                for (i = 0; i < count; i++)
                {
                   
                    Console.Write("{0} попытка: ", i + 1);
                    Console.ForegroundColor = ConsoleColor.White;
                    str = Console.ReadLine();

                    while (str.Length == 0)
                    {
                        Console.ResetColor();
                        Console.Write("Сдаетесь? (y-да, n-нет) ");

                        // str is empty here, so after this append it holds only the pressed key.
                        // Any key other than n leaves the loop, and y then ends the round without
                        // the loss message.
                        str += Console.ReadKey(true).KeyChar;
                        if (str != "n")
                            break;

                        Console.Write("{0} попытка: ", i + 1);
                        Console.ForegroundColor = ConsoleColor.White;
                        str = Console.ReadLine();
                    }

                    if (str == "y")
                        break;

                    number = Convert.ToInt32(str);
                   

                    if (number < ai_number)
                    {
                        Console.ForegroundColor = ConsoleColor.DarkCyan;
                        Console.WriteLine("   Меньше!");
                    }
                    if (number > ai_number)
                    {
                        Console.ForegroundColor = ConsoleColor.DarkGreen;
                        Console.WriteLine("   Больше!");
                    }
                    if (number == ai_number)
                    {
                        Console.ForegroundColor = ConsoleColor.Green;
                        Console.WriteLine("Ты победил!!!");
                        Console.ResetColor();
                        break;
                    }

                    Console.ResetColor();
                }
                // i reaches count only when every attempt was used; a win or giving up leaves the
                // loop earlier with a smaller i.
                if (i == count)
                {
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine("Ты проиграл!!!");
                    Console.ResetColor();
                }
                

                Console.Write("\n\nСыграете еще разок? (y-да, n-нет):");
                // Any key other than y ends the outer loop and the program.
                play = Console.ReadKey(true).KeyChar;
                Console.WriteLine();

            }
            

        }
    }
}
