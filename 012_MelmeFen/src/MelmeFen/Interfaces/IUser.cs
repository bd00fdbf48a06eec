/*
 * Exposes user details, nullable premium and style-guide flags, feature checks by name, and change
 * events.
 */
using System;
using TelroRia.SDK.Model;

namespace MelmeFen
{
    public interface IUser
    {
        AppUserDetails Details { get; }
        bool? IsPremium { get; }
        bool? CanEditSimpleStyleGuide { get; }
        bool HasFeature(string feature);
        event EventHandler DetailsChanged;
        event EventHandler<IsPremiumChangedEventArgs> IsPremiumChanged;
    }
}
