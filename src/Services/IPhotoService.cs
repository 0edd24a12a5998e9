using System.Threading.Tasks;

namespace DormeNia.Services
{
    /// <summary>
    /// The phone's camera, handed in by the platform through DependencyService.
    /// </summary>
    public interface IPhotoService
    {
        /// <summary>The photo's bytes, or null when the user cancels.</summary>
        Task<byte[]> TakePhotoAsync();
    }
}
