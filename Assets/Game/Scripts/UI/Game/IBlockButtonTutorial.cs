/*
 * Block button as seen by tutorial code: rect, active state, selection and completion flags, and
 * clicks.
 */
using System;
using UnityEngine;

namespace Game.Scripts.UI.Game
{
    public interface IBlockButtonTutorial
    {
        RectTransform RectTransform { get; }

        bool IsActiveAndEnabled { get; }

        bool IsSelected { get; set; }

        bool IsCompleted { get; set; }

        event Action Clicked;
    }
}
