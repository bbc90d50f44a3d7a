/*
 * Writes every stored day note to a file in the app cache directory and opens the share flow for
 * that file. ExportCommand runs OnExport, which first loads all notes on a background thread. It
 * then either writes one text file per note and adds each one to a zip archive, or joins all notes
 * into a single text file, depending on MultiFiles. The busy animation shown at the start is
 * hidden at the end, and this also happens when there are no notes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Db.DayNotes;
using BabySleepTracker.Models.Dto.DayNotes;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Features.Notes.Export
{
    public sealed class NoteExportViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved once from the container when the view model is created.
        /// </summary>
        private readonly INoteRepository _noteRepository = Infrastructure.DependencyContainer.Current.Resolve<INoteRepository>();

        private bool _multiFiles;

        /// <summary>
        /// Экспорт
        /// </summary>
        public ICommand ExportCommand => CommandHelper.Create(OnExport);

        private async Task OnExport()
        {
            // Nothing runs while InputTransparent is set, so no animation or file work starts.
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();
            
            // Task.Run keeps the repository read off the calling UI thread.
            var notes = await Task.Run(() => _noteRepository.All());
            // With no notes nothing is written or shared, and control goes straight to
            // HideAnimation.
            if (notes.Any())
            {
                string zipPath;
                
                // если надо отправлять в отдельных файлах
                if (MultiFiles)
                {
                    // сгенерим название архива
                    var zipFile = $"{LocalizedResources.Notes}_{DateTime.Now:dd_MM_yyyy_hh_mm}.zip";
                    // The archive name carries the current date plus a 12-hour hour and minute.
                    zipPath = Path.Combine(FileSystem.CacheDirectory, zipFile);

                    // сгенерим данные в каждом файле архива
                    foreach (var note in notes)
                    {
                        // для каждой записи сгенерим отдельный файл
                        var fileName = $"{LocalizedResources.Note}_{note.Date:dd_MM_yyyy}.txt";
                        // Each note file is named by its note date only.
                        var filePath = Path.Combine(FileSystem.CacheDirectory, fileName);

                        // в файл текст заметки
                        await File.WriteAllTextAsync(filePath, note.Text);
                        
                        // добавим его в архив
                        var bytes = await File.ReadAllBytesAsync(filePath);
                        // The note bytes are added to the archive at zipPath under the entry name
                        // fileName.
                        ZipHelper.Add(zipPath, bytes, fileName);
                    }

                    await ShareHelper.ShareFileAsync(zipPath);
                }
                else
                {
                    // формируем содержимое файла
                    var builder = new StringBuilder();
                    foreach (var note in notes)
                    {
                        // The builder is empty only before the first note, so blank lines separate
                        // notes but none comes before the first.
                        if (builder.Length > 0)
                        {
                            builder.AppendLine();
                        }
                        
                        // Each note block is its date as dd.MM.yyyy, then its text, then a dashed
                        // divider line.
                        builder.AppendLine(note.Date.ToString("dd.MM.yyyy"));
                        builder.AppendLine(note.Text);
                        builder.AppendLine("--------------------------------");
                    }

                    // название
                    var fileName = $"{LocalizedResources.Notes}_{DateTime.Today:dd_MM_yyyy}.txt";
                    // Despite its name, zipPath here holds the plain text file path, named with
                    // today's date only.
                    zipPath = Path.Combine(FileSystem.CacheDirectory, fileName);

                    // сохранили в файла
                    await File.WriteAllTextAsync(zipPath, builder.ToString());
                    
                    await ShareHelper.ShareFileAsync(zipPath);
                }
            }

            HideAnimation();
        }

        /// <summary>
        /// Флаг отправки в несколько файлов
        /// </summary>
        public bool MultiFiles
        {
            get => _multiFiles;
            // SetProperty stores the value and raises change notification for bindings.
            set => SetProperty(ref _multiFiles, value);
        }
    }
}
