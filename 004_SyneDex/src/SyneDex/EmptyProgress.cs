namespace SyneDex
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using MelmeFen.ViewModels.Interfaces;

    public class EmptyProgress : IProgress
    {
        public void UpdateStatus(string status, int step, double percentage)
        {
        }

        public Task Execute(Func<Task> action, CancellationTokenSource cts)
        {
            return action();
        }

        public void Show()
        {
        }

        public DialogResult AskQuestion(string s)
        {
            return DialogResult.OK;
        }

        public void Hide()
        {
        }
    }
}
