using System;
using System.Collections.Generic;
using System.Drawing;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using TelroRia.SDK.Model;

namespace BrideDor.InlineAssistant
{
    /// <summary>
    /// The snippets popup (<see cref="Views.PopupWindow.SnippetsPopupWindow"/>): the snippets that match what is typed, the
    /// chosen one, whether it shows and the caret it shows under. Changed by <see cref="SnippetShortcutHandler"/> on the UI thread.
    /// </summary>
    public class SnippetsPopupViewModel : ObservableObject
    {
        private IReadOnlyList<SnippetFolderItemModel> _snippets = new List<SnippetFolderItemModel>();
        private SnippetFolderItemModel _selectedSnippet;
        private bool _isOpen;
        private Rectangle _caret;

        public SnippetsPopupViewModel(Action<SnippetFolderItemModel> insert)
        {
            InsertCommand = new RelayCommand<SnippetFolderItemModel>(insert);
        }

        public IReadOnlyList<SnippetFolderItemModel> Snippets
        {
            get => _snippets;
            set => Set(ref _snippets, value);
        }

        public SnippetFolderItemModel SelectedSnippet
        {
            get => _selectedSnippet;
            set => Set(ref _selectedSnippet, value);
        }

        public bool IsOpen
        {
            get => _isOpen;
            set => Set(ref _isOpen, value);
        }

        /// <summary>The caret's bounds on the screen.</summary>
        public Rectangle Caret
        {
            get => _caret;
            set => Set(ref _caret, value);
        }

        /// <summary>Inserts the snippet clicked.</summary>
        public RelayCommand<SnippetFolderItemModel> InsertCommand { get; }
    }
}
