/*
 * Creates views by reflection and caches one instance per type, so every request for a type
 * returns the same object; GetViewType maps a context type to a view type by name.
 */
using Cyrerio.Common;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Cyrerio.View.Manager
{
    public class ViewFactory : Singleton<ViewFactory>
    {
        private IDictionary<Type, FrameworkElement> _viewCache = new Dictionary<Type, FrameworkElement>();

        public FrameworkElement GetView(Type viewType)
        {
            if (!_viewCache.ContainsKey(viewType))
            {
                FrameworkElement view = Activator.CreateInstance(viewType) as FrameworkElement;
                if (view is null)
                {
                    throw new InvalidOperationException($"Couldn't create user control{viewType}");
                }
                _viewCache.Add(viewType, view);
            }

            return _viewCache[viewType];
        }

        public Type GetViewType(Type contextType)
        {
            // Strips every "Model" from the name and prefixes the application's namespace, so
            // FooModel under Ns gives Ns.Foo; with no match Type.GetType returns null.
            return Type.GetType(Application.Current.GetType().Namespace + "." + contextType.Name.Replace("Model", string.Empty));
        }
    }
}
