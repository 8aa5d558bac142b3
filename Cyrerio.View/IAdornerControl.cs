/*
 * Exposes an adorned control's type, its current, minimum and maximum sizes, its transform, and a
 * transform-done callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyrerio.View
{
    public interface IAdornerControl
    {
        Type Type { get; }

        Size Size { get; set; }

        Size MinSize { get; }

        Size MaxSize { get; }

        AdornerTransform Transform { get; }

        void InvokeTransformDone();
    }
}
