// Stand-in for the phone's camera: reads a picture file's path from standard input.
using System;
using System.IO;
using System.Threading.Tasks;
using DormeNia.Services;

namespace DormeNia.Platform
{
    class Camera : IPhotoService
    {
        public Task<byte[]> TakePhotoAsync()
        {
            Console.WriteLine("[camera] path of a picture (empty: cancel)");
            var path = Console.In.ReadLine()?.Trim();
            if (string.IsNullOrEmpty(path))
                return Task.FromResult<byte[]>(null);
            if (!File.Exists(path))
            {
                Console.WriteLine($"[camera] no picture at {path}");
                return Task.FromResult<byte[]>(null);
            }
            return Task.FromResult(File.ReadAllBytes(path));
        }
    }
}
