/*
 * AddPhoto asks the platform's IPhotoService for a photo and keeps it twice: the raw bytes in
 * photos for the upload and an ImageSource in PhotoList for display. Save posts the input with all
 * kept photos, clears both lists on success and pushes the Success page; on failure it keeps them
 * for another try. IsEnabled follows both the photo count and IsLoading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using DormeNia.Services;
using DormeNia.Views;
using Xamarin.Forms;

namespace DormeNia.ViewModels
{
    /// <summary>
    /// A detail page: the item's photos, taken with the phone's camera and uploaded to the server
    /// with the item.
    /// </summary>
    public abstract class PhotoViewModel<T> : BaseViewModel
    {
        readonly string path;
        /// <summary>
        /// Kept in step with PhotoList: AddPhoto adds to both and Save clears both.
        /// </summary>
        readonly List<byte[]> photos = new List<byte[]>();

        protected PhotoViewModel(T input, INavigation navigation, string path) : base(navigation)
        {
            Input = input;
            this.path = path;
            // PhotoList.Count raises no property change by itself, so each add or clear
            // re-announces IsEnabled.
            PhotoList.CollectionChanged += (s, e) => OnPropertyChanged(nameof(IsEnabled));
            AddPhotoCommand = new Command(async () => await AddPhoto());
            SaveCommand = new Command(async () => await Save());
        }

        protected T Input { get; }

        public ObservableCollection<ImageSource> PhotoList { get; } = new ObservableCollection<ImageSource>();

        /// <summary>True while there is a photo and no upload runs.</summary>
        public override bool IsEnabled => PhotoList.Count > 0 && !IsLoading;

        public ICommand AddPhotoCommand { get; }

        public ICommand SaveCommand { get; }

        async Task AddPhoto()
        {
            var photo = await DependencyService.Get<IPhotoService>().TakePhotoAsync();
            // A cancelled camera gives null and adds nothing.
            if (photo == null)
                return;
            photos.Add(photo);
            // The factory opens a new MemoryStream over the same bytes each time the image is
            // loaded.
            PhotoList.Add(ImageSource.FromStream(() => new MemoryStream(photo)));
        }

        async Task Save()
        {
            IsLoading = true;
            try
            {
                await new RestService().UploadPhotosAsync(path, Input, photos);
                photos.Clear();
                PhotoList.Clear();
                IsLoading = false;
                await navigation.PushAsync(new Success(navigation));
            }
            catch (Exception e)
            {
                IsLoading = false;
                await Alert("Upload mislukt", e.Message);
            }
        }
    }
}
