// Stand-in for Prism.Services.IPageDialogService (Prism.Forms): no screen here, so each dialog is written to the trace
// and answered with the button that was queued by Tap (the user's tap), else with cancel.
// A dialog with a single button offers no choice: it is answered with that button and takes nothing from the queue.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);

        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);

        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
    }

    public class PageDialogService : IPageDialogService
    {
        private static readonly ConcurrentQueue<string> Taps = new ConcurrentQueue<string>();
        private static readonly ConcurrentQueue<string> Asked = new ConcurrentQueue<string>();

        // Queues the button that the next dialog with a choice is answered with.
        public static void Tap(string button) => Taps.Enqueue(button);

        // What the dialogs asked so far ("title: message [buttons] -> answer"), oldest first.
        public static IReadOnlyList<string> Shown => Asked.ToList();

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            Log(title, message, new[] { cancelButton }, cancelButton);
            return Task.CompletedTask;
        }

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            var answer = acceptButton == null ? cancelButton : Answer(cancelButton);
            Log(title, message, new[] { acceptButton, cancelButton }, answer);
            return Task.FromResult(answer != null && answer == acceptButton);
        }

        public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
        {
            var answer = Answer(cancelButton);
            Log(title, null, new[] { cancelButton, destroyButton }.Concat(otherButtons ?? new string[0]), answer);
            return Task.FromResult(answer);
        }

        private static string Answer(string cancelButton) => Taps.TryDequeue(out var tap) ? tap : cancelButton;

        private static void Log(string title, string message, IEnumerable<string> buttons, string answer)
        {
            var line = $"{title}: {message} [{string.Join("|", buttons.Where(b => b != null))}] -> {answer}";
            Asked.Enqueue(line);
            Trace.WriteLine("Dialog " + line);
        }
    }
}
