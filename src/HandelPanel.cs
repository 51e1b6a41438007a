/*
 * Closes SlidePanels in bulk. The overloads close open panels on any of several sides, open panels
 * on one side, or every panel.
 */
using System.Collections.Generic;
using UnityEngine;

public static class HandelPanel {

    public static void CloseAllPanel(List<SlidePanel> _panels, SlidePanel.Sides[] _sides)
    {
        // A panel has only one side, so the inner loop stops at the first match.
        foreach (var panel in _panels) {
            foreach (var side in _sides) {
                if (panel.Side == side && panel.isOpen) {
                    panel.Hide();
                    break;
                }
            }
        }
    }

    public static void CloseAllPanel(List<SlidePanel> _panels, SlidePanel.Sides _thisSide)
    {
        foreach (var panel in _panels) {
            if (panel.Side == _thisSide && panel.isOpen) {
                panel.OpenClose();
            }
        }
    }

    /// <summary>
    /// Hide leaves panels that are already closed untouched.
    /// </summary>
    public static void CloseAllPanel(List<SlidePanel> _panels)
    {
        foreach (var panel in _panels) {
            panel.Hide();
        }
    }

}
