using System;
using System.Drawing;
using BrideDor.PritenoService;
using EvleLio.Common.MainRibbonMnu;
using ManagedOffice;
using Microsoft.Office.Core;

namespace BrideDor.Ribbons
{
    /// <summary>
    /// The base of the add-ins' Ribbon-XML ribbons (Word's WordRibbon, Outlook's OutlookRibbon): once loaded, it tells them when
    /// Office's theme changes and when the user signs in or out, and loads their images in the theme's colours.
    /// </summary>
    public abstract class RibbonBase : IDisposable
    {
        /// <summary>The ribbon's onLoad callback.</summary>
        public virtual void OnLoad(IRibbonUI ribbonUI)
        {
            OfficeContext.ThemeChanged += OfficeContext_ThemeChanged;
            AuthenticationService.Current.SignedIn += AuthenticationService_UserDetailsChanged;
            AuthenticationService.Current.SignedOut += AuthenticationService_UserDetailsChanged;
        }

        /// <summary>The image of a group of report buttons the ribbon adds (getImage="GetGroupImage"): the group's id.</summary>
        public Image GetGroupImage(IRibbonControl control)
        {
            return LoadImage(control.Id + ".png");
        }

        public virtual void Dispose()
        {
            OfficeContext.ThemeChanged -= OfficeContext_ThemeChanged;
            AuthenticationService.Current.SignedIn -= AuthenticationService_UserDetailsChanged;
            AuthenticationService.Current.SignedOut -= AuthenticationService_UserDetailsChanged;
        }

        protected virtual void OnThemeChanged()
        {
        }

        protected virtual void OnUserDetailsChanged()
        {
        }

        /// <summary>The ribbon image <paramref name="imageFile"/> for Office's theme; null where the art is missing.</summary>
        protected static Image LoadImage(string imageFile)
        {
            var useDarkMode = OfficeContext.ThemeId == ThemeId.Black || OfficeContext.ThemeId == ThemeId.DarkGray;
            return MainRibbonMenuUtil.LoadImageFromResource(imageFile, useDarkMode);
        }

        private void OfficeContext_ThemeChanged(object sender, EventArgs e)
        {
            OnThemeChanged();
        }

        private void AuthenticationService_UserDetailsChanged(object sender, EventArgs e)
        {
            OnUserDetailsChanged();
        }
    }
}
