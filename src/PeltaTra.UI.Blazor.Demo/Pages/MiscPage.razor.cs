/*
 * Holds a partial page class's state: whether a callout starts open, its anchor location,
 * progress-bar border and bar styles, and fixed lists of enum values for each of these.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor.Demo.Pages
{
	public partial class MiscPage
	{
        /// <summary>
        /// Starts true, so the callout begins open.
        /// </summary>
        private bool _isCalloutOpen = true;
        private ProgressBarBorderStyle _progressBarBorderStyle = ProgressBarBorderStyle.Regular;
        /// <summary>
        /// Not initialized, so it holds the enum's zero value until it is assigned.
        /// </summary>
        private ProgressBarBarStyle _progressBarBarStyle;

        private AnchorLocation CalloutAnchor;

        /// <summary>
        /// Lists only Bottom and Left out of the AnchorLocation values.
        /// </summary>
        private List<AnchorLocation> AnchorLocations = new()
        {
            AnchorLocation.Bottom,
            AnchorLocation.Left
        };

        private List<ProgressBarBorderStyle> ProgressBarBorderStyles = new()
        {
            ProgressBarBorderStyle.None,
            ProgressBarBorderStyle.Regular,
            ProgressBarBorderStyle.Raised,
            ProgressBarBorderStyle.Sunken
        };

        private List<ProgressBarBarStyle> ProgressBarBarStyles = new()
        {
            ProgressBarBarStyle.Blocks,
            ProgressBarBarStyle.Marquee
        };
    }
}
