/*
 * Small always-available window that toggles the overlay MainWindow on click and can be dragged by
 * its button. It reuses the MainWindow instance that KitchenScreenRatingPlugin creates, so that
 * window must exist before this constructor runs. It positions itself from the primary screen
 * size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Resto.Front.Api;
using LormeDor.Front.UI;
using LormeDor.Front.Plugin.KitchenScreenRating.Properties;

namespace LormeDor.Front.Plugin.KitchenScreenRating
{
    public partial class Button : Window
    {
        /// <summary>
        /// Click state: 0 means the next click shows the overlay, and 1 means the next click hides
        /// it and resets to 0.
        /// </summary>
        public int Count = 0;
        public static MainWindow dialog { get; set; }
        Point startPoint;
        /// <summary>
        /// The primary screen size in device-independent units.
        /// </summary>
        private double ScreenHeight => System.Windows.SystemParameters.PrimaryScreenHeight;
        private double ScreenWidth => System.Windows.SystemParameters.PrimaryScreenWidth;

        public Button()
        {
            try
            {
                PluginContext.Log.Info("Высота окна:" + ScreenHeight.ToString() + " Ширина окна:" + ScreenWidth.ToString());
                InitializeComponent();
             
                dialog = KitchenScreenRatingPlugin.dialog;

            }

            catch (Exception ex)
            {
                PluginContext.Log.Error($"{ex}");
            }
        }

        public void PlaceOnScreen()
        {

            // For a 1920×1080 screen this gives Left ≈ 1828.6, Height ≈ 93.9 and Top ≈ 1080 − 93.9
            // − 790 ≈ 196.1.
            Left = ScreenWidth / 1.05;
            Height = ScreenHeight / 11.5;
            Top = ScreenHeight - Height - 790;

        }
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            // After the show branch Count is still 0, so the hide branch is skipped and Count
            // becomes 1; the next click takes the hide branch and returns before the increment.
            UiDispatcher.DispatcherCallback(new Action(() => {
                if (Count == 0)
                {
                    dialog.Show();

                }
                if (Count == 1)
                {
                    dialog.Hide();
                    Count = 0;
                    return;
                }
                Count++;
            }));
        }

        /// <summary>
        /// Records the press point relative to btnKeyboard so the move handler can measure how far
        /// the pointer has travelled.
        /// </summary>
        private void toggleButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(btnKeyboard);
        }

        private void toggleButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(btnKeyboard);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (btnKeyboard.IsMouseCaptured)
                {
                    // Once movement passes the system drag threshold, capture is released so that
                    // DragMove can move the whole window instead of the button keeping the mouse.
                    if (Math.Abs(mousePos.X - startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                        Math.Abs(mousePos.Y - startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        btnKeyboard.ReleaseMouseCapture();
                        DragMove();
                    }
                }
            }
        }
    }
}
