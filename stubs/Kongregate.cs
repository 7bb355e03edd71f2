// Stand-in for the Kongregate portal's statistics service: a submission prints a line.
using System;

public static class Kongregate
{
	public static void SubmitStatistic(string name, int value) { Console.WriteLine("kongregate: " + name + " " + value); }
}
