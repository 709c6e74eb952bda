/*
 * Prints whether CUDA is available, then creates an OptixBakerWrapper and lets the using block
 * dispose it, reporting each step.
 */
using System;
using Daldarix.Lightbaking.Optix.cx;

internal static class Program
{
    private static void Main()
    {
        Console.WriteLine("CUDA available: " + OptixBakerWrapper.isCudaAvailable());
        using (var wrapper = new OptixBakerWrapper())
        {
            Console.WriteLine("Created an OptixBakerWrapper.");
        }
        Console.WriteLine("Disposed it.");
    }
}
