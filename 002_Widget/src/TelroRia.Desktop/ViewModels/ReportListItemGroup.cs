using System.ComponentModel;

namespace ZallaFen.ViewModels;

/// <summary>
/// Represents a group of documents
/// </summary>
public class ReportListItemGroup : GalaSoft.MvvmLight.ObservableObject
{
    /// <summary>
    /// The name.
    /// </summary>
    private string _name;

    /// <summary>
    /// The collection view of child items.
    /// </summary>
    private ICollectionView _items;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportListItemGroup"/> class.
    /// </summary>
    public ReportListItemGroup()
    {
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    public string Name
    {
        get => _name;
        set
        {
            if (string.Equals(_name, value))
            {
                return;
            }

            _name = value;
            RaisePropertyChanged(nameof(Name));
        }
    }

    /// <summary>
    /// Gets the collection view of child items.
    /// </summary>
    public ICollectionView Items
    {
        get => _items;
        set
        {
            if (object.Equals(_items, value))
            {
                return;
            }

            _items = value;
            RaisePropertyChanged(nameof(Items));
        }
    }
}
