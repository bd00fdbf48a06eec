/*
 * Provides a brush whose color follows the average color of the screen behind this element. Screen
 * sampling is used only when the OS supports it and the app settings allow it; otherwise the brush
 * keeps the fallback color. Visibility, size changes, layout passes during a drag, drag completion
 * and a repeating timer all call BeginUpdateValue. BeginUpdateValue cancels any earlier request
 * and starts a new one. Each request captures the element's screen bounds on a shared background
 * thread while this window is excluded from capture. It then averages the pixels, blends the
 * result, and writes it into the same brush instance.
 */
using AutomationCommon;
using log4net;
using PRITENO.UI;
using BrideDor;
using BrideDor.ExtensionMethods;
using BrideDor.PritenoService;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using Windows.Win32.UI.WindowsAndMessaging;
using Windows.Win32;
using Timer = System.Windows.Threading.DispatcherTimer;
using Windows.Win32.Foundation;
using Bitmap = System.Drawing.Bitmap;

namespace ZallaFen.Widget;

public class WidgetBackgroundProvider : FrameworkElement
{
    public WidgetBackgroundProvider()
    {
        // One brush instance is created here and later only has its Color changed, so anything
        // bound to Value sees updates without Value being replaced.
        _value = new SolidColorBrush(_fallbackColor);
        Value = _value;

        _useAdaptiveBackground = SupportsAdaptiveBackground && !AppSettings.Instance.DisableAdaptiveBackground;
        if (_useAdaptiveBackground)
        {
            _updateTimer = new Timer();
            _updateTimer.Tick += OnUpdateTimerTick;
            IsVisibleChanged += OnIsVisibleChanged;
            SizeChanged += OnSizeChanged;
            LayoutUpdated += OnLayoutUpdated;
        }
    }

    private static readonly Color _fallbackColor = Color.FromRgb(0xf3, 0xf3, 0xf3);

    private static readonly TimeSpan _updateDueTime = TimeSpan.FromSeconds(0.15);

    private static readonly TimeSpan _updatePeriod = TimeSpan.FromSeconds(1);

    /// <summary>
    /// A single worker thread is shared by every instance and created lazily on first use.
    /// </summary>
    private static WorkerThread? _updateThread;

    private static readonly DependencyPropertyKey ValuePropertyKey =
        DependencyProperty.RegisterReadOnly(
            nameof(Value), typeof(SolidColorBrush), typeof(WidgetBackgroundProvider), null);

    public static readonly DependencyProperty ValueProperty = ValuePropertyKey.DependencyProperty;

    public SolidColorBrush Value
    {
        get => (SolidColorBrush)GetValue(ValueProperty);
        private set => SetValue(ValuePropertyKey, value);
    }

    private readonly SolidColorBrush _value;
    private readonly Timer _updateTimer;
    private readonly bool _useAdaptiveBackground;

    private static bool SupportsAdaptiveBackground => Windows.Win32.OsVersion.IsWindows10_20H1OrGreater;

    private static WorkerThread UpdateThread => _updateThread ??= CreateUpdateThread();

    /// <summary>
    /// Initializes the <see cref="WidgetBackgroundProvider"/>.
    /// </summary>
    public void Initialize(WidgetPlacementManager placementManager)
    {
        // Only the first call with adaptive background enabled stores the manager and throws on
        // null. Later calls, and all calls when adaptive background is disabled, are ignored.
        if (_useAdaptiveBackground && _placementManager == null)
        {
            _placementManager = placementManager ?? throw new ArgumentNullException(nameof(placementManager));
            _placementManager.DragCompleted += OnDragCompleted;
        }
    }


    private WidgetPlacementManager? _placementManager;

    private HWND _hwnd;

    private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (IsVisible)
        {
            if (_hwnd.IsNull)
            {
                // The window handle is looked up once, the first time the element becomes visible,
                // because capture needs a handle to exclude.
                _hwnd = (HWND)Window.GetWindow(this).GetHwnd();
            }

            BeginUpdateValue();

            // The timer first fires after the short due time, and the tick handler then switches
            // it to the one-second period.
            _updateTimer.Interval = _updateDueTime;
            _updateTimer.Start();

        }
        else
        {
            _updateTimer.Stop();
        }
    }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        BeginUpdateValue();
    }

    private void OnLayoutUpdated(object? sender, EventArgs e)
    {
        // During a drag, the timer ticks are skipped and layout passes drive the updates instead.
        if (_placementManager?.IsDragging == true)
        {
            BeginUpdateValue();
        }
    }

    private void OnDragCompleted(object? sender, EventArgs e)
    {
        // Queued at Render priority so the sample is taken after the drop's layout has been
        // processed.
        Dispatcher.BeginInvoke(new Action(BeginUpdateValue), System.Windows.Threading.DispatcherPriority.Render);
    }

    private void OnUpdateTimerTick(object? sender, EventArgs e)
    {
        if (_updateTimer.Interval == _updateDueTime)
        {
            _updateTimer.Interval = _updatePeriod;
        }

        if (_placementManager?.IsDragging == true)
        {
            return;
        }

        BeginUpdateValue();
    }

    private CancellationTokenSource? _updateCts;

    private void BeginUpdateValue()
    {
        // Cancelling the previous request means only the newest one can write a color.
        _updateCts?.Cancel();
        _updateCts = null;

        if (!_hwnd.IsNull && IsVisible)
        {
            var size = RenderSize;
            // An empty element has nothing to sample, so no request is started.
            if (size is { Width: > 0, Height: > 0 })
            {
                _updateCts = new CancellationTokenSource();
                _ = UpdateValue(_updateCts.Token);
            }
        }
    }

    private async Task UpdateValue(CancellationToken ct)
    {
        Color? color;
        try
        {
            color = await CalculateBackgroundColorAsync(ct);
        }
        catch (OperationCanceledException)
        {
            // A cancelled request leaves the current color unchanged.
            return;
        }
        catch
        {
            // Any other failure resets the brush to the fallback color. A null result, meaning the
            // step was skipped or cancelled, changes nothing.
            color = _fallbackColor;
        }

        if (color != null)
        {
            _value.Color = color.Value;
        }
    }

    private async Task<Color?> CalculateBackgroundColorAsync(CancellationToken ct)
    {
        // The bounds are read on the UI thread before switching to the worker, which only receives
        // plain values.
        var bounds = SharedHelpers.GetBoundsInScreenCoordinates(this);
        var color = await UpdateThread.InvokeAsync(() => CalculateBackgroundColorImpl(bounds, ct), ct);
        return color is { } c ? ToWpfColor(c) : (Color?)null;
    }

    private System.Drawing.Color? CalculateBackgroundColorImpl(Rect bounds, CancellationToken ct)
    {
        if (ct.IsCancellationRequested)
        {
            return null;
        }

        Bitmap? bitmap = null;
        try
        {
            // This window is excluded from screen capture so the sample shows what lies behind it.
            // If exclusion fails, no sample is taken.
            if (!PInvoke.SetWindowDisplayAffinity(_hwnd, WINDOW_DISPLAY_AFFINITY.WDA_EXCLUDEFROMCAPTURE))
            {
                return null;
            }

            try
            {
                if (ct.IsCancellationRequested)
                {
                    return null;
                }
                bitmap = CaptureScreenRegion(bounds);
            }
            finally
            {
                // The finally block restores normal capture even when the copy throws.
                _ = PInvoke.SetWindowDisplayAffinity(_hwnd, WINDOW_DISPLAY_AFFINITY.WDA_NONE);
            }

            if (ct.IsCancellationRequested)
            {
                return null;
            }

            var backgroundColor = CalculateAverageColor(bitmap);
            if (ct.IsCancellationRequested)
            {
                return null;
            }

            // Blends the measured average with a fixed semi-transparent color through
            // LuminosityBlender before returning it.
            return LuminosityBlender.BlendLuminosity(
                backgroundColor,
                System.Drawing.Color.FromArgb(0xb2, 0xea, 0xee, 0xf2)
            );
        }

        finally
        {
            bitmap?.Dispose();
        }
    }

    private static Bitmap CaptureScreenRegion(Rect rect)
    {
        // Casting to int truncates fractional screen coordinates and sizes.
        var x = (int)rect.X;
        var y = (int)rect.Y;
        var width = (int)rect.Width;
        var height = (int)rect.Height;

        var bitmap = new Bitmap(width, height);
        using var g = Graphics.FromImage(bitmap);
        try
        {
            g.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height), CopyPixelOperation.SourceCopy);
        }
        catch
        {
            // The bitmap is disposed before the exception is rethrown, because the caller never
            // receives it.
            bitmap.Dispose();
            throw;
        }
        return bitmap;
    }

    private static System.Drawing.Color CalculateAverageColor(Bitmap bitmap)
    {
        int width = bitmap.Width;
        int height = bitmap.Height;

        // 锁定位图数据
        BitmapData? bitmapData = bitmap.LockBits(
            new System.Drawing.Rectangle(0, 0, width, height),
            ImageLockMode.ReadOnly,
            bitmap.PixelFormat
        );

        IntPtr scan0 = bitmapData.Scan0;
        // A bitmap created with only a width and height is 32 bits per pixel, so each pixel takes
        // 4 bytes here.
        int pixelSize = Image.GetPixelFormatSize(bitmap.PixelFormat) / 8; // 每像素字节数
        int totalBytes = bitmapData.Stride * bitmap.Height;

        // 复制像素数据到托管数组
        byte[] pixelBytes = new byte[totalBytes];
        Marshal.Copy(scan0, pixelBytes, 0, totalBytes);

        // 解锁位图数据
        bitmap.UnlockBits(bitmapData);

        // 初始化累加变量
        long totalR = 0, totalG = 0, totalB = 0;
        long pixelCount = 0;

        // 遍历每个像素计算平均颜色
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Rows are addressed through Stride, which includes any row padding, and pixel
                // bytes are read in blue, green, red order.
                int index = y * bitmapData.Stride + x * pixelSize;

                // 根据像素格式提取 RGB（不处理 Alpha）
                byte blue = pixelBytes[index];
                byte green = pixelBytes[index + 1];
                byte red = pixelBytes[index + 2];

                totalR += red;
                totalG += green;
                totalB += blue;
                pixelCount++;
            }
        }

        // 计算平均值
        byte avgR = (byte)(totalR / pixelCount);
        byte avgG = (byte)(totalG / pixelCount);
        byte avgB = (byte)(totalB / pixelCount);

        // 返回 System.Drawing.Color 结构
        return System.Drawing.Color.FromArgb(avgR, avgG, avgB);
    }

    private static WorkerThread CreateUpdateThread()
    {
        var thread = new WorkerThread("Update Widget Background Thread", ApartmentState.STA);
        thread.Dispatcher.UnhandledException += (sender, e) =>
        {
            // Exceptions on the worker are marked handled, so the shared thread keeps serving
            // later requests.
            e.Handled = true;
        };
        return thread;
    }

    private static Color ToWpfColor(System.Drawing.Color c) => Color.FromArgb(c.A, c.R, c.G, c.B);
}
