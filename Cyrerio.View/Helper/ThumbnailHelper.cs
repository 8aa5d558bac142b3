/*
 * Renders a context's view into image bytes. Create finds the view type from the context's type,
 * takes the cached view from ViewFactory, binds the context, lays out and renders the view at the
 * context's pixel size, then unbinds it and encodes the bitmap. The context is held weakly, so
 * Create returns null after it is collected or Dispose runs.
 */
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.Helper;
using Cyrerio.UiModule.Helper;
using Cyrerio.View.Manager;
using System;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Cyrerio.View.Helper
{
    public class ThumbnailHelper : IThumbnailHelper, IDisposable
    {
        private WeakReference<IThumbnailContext> _weakReference;

        public ThumbnailHelper(IThumbnailContext context)
        {
            _weakReference = new WeakReference<IThumbnailContext>(context);
        }

        public byte[] Create()
        {
            if (_weakReference.TryGetTarget(out var context))
            {
                var viewType = Singleton<ViewFactory>.Instance.GetViewType(context.GetType());

                var view = CreateView(viewType);

                // Runs synchronously on the view's dispatcher at Background priority; since one
                // view instance is cached per type, the DataContext is cleared afterwards.
                return view.Dispatcher.Invoke(() =>
                {
                    view.DataContext = context;

                    var image = CreateImage(view, new Size(context.PixelWidth, context.PixelHeight));

                    image.Freeze();

                    view.DataContext = null;

                    return ImageHelper.GetBytesFromImage(image);
                }
                , DispatcherPriority.Background);
            }

            return null;
        }

        public async Task<byte[]> CreateAsync()
        {
            return await IoCProvider.GetSingleton<IDispatherService>().RunAsync(Create);
        }

        private FrameworkElement CreateView(Type viewType)
        {
            var view = Singleton<ViewFactory>.Instance.GetView(viewType);

            view.SetValue(Control.BackgroundProperty, Brushes.Transparent);

            return view;
        }

        public BitmapSource CreateImage(FrameworkElement view, Size viewSize)
        {
            // Layout at the target size must happen before rendering, or the element has no
            // arranged size to draw.
            view.Measure(viewSize);
            view.Arrange(new Rect(viewSize));

            // Convert.ToInt32 rounds halves to even, so 100.5 pixels becomes 100 and 101.5 becomes
            // 102.
            var image = new RenderTargetBitmap(Convert.ToInt32(viewSize.Width), Convert.ToInt32(viewSize.Height)
                                                    , Singleton<AppSettings>.Instance.DIU, Singleton<AppSettings>.Instance.DIU, PixelFormats.Default);

            image.Dispatcher.Invoke(() =>
            {
                image.Render(view);
            }, DispatcherPriority.Render);

            // Once frozen, the bitmap is immutable and can be read from other threads.
            image.Freeze();

            return image;
        }

        public void Dispose()
        {
            _weakReference.SetTarget(null);
        }
    }
}
