/*
 * Overlay window that shows kitchen performance figures read from static WebSocket response
 * objects, and hides itself based on desktop pixel colours. Two thread-pool timers drive it. One
 * fills the WPFNotify view model held in the window's resources with formatted text, brushes and
 * icon visibilities. The other samples four desktop pixels and queues Hide on the UI dispatcher
 * when any sample lacks the marker colour. Show and Hide go through the dispatcher so timer
 * threads and Button can call them, and the shared BlockWindow flag carries each pixel result from
 * GetDesktopColor to AutoHide.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Runtime.InteropServices;
using Resto.Front.Api;
using System.Threading;
using LormeDor.Front.Plugin.KitchenScreenRating.DTOs;
using System.Windows.Shapes;
using LormeDor.Front.UI;
using Path = System.IO.Path;
using Rectangle = System.Windows.Shapes.Rectangle;
using Image = System.Windows.Controls.Image;
using Color = System.Drawing.Color;
using Brushes = System.Windows.Media.Brushes;
using LormeDor.Front.Plugin.KitchenScreenRating.Properties;
using System.Runtime.ExceptionServices;

namespace LormeDor.Front.Plugin.KitchenScreenRating
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// These are System.Threading timers; holding them in static fields keeps them referenced
        /// so they are not collected while they run.
        /// </summary>
        public static Timer CheckScreen;

        public static Timer CheckInfo;

        public Color PixelColor;

        /// <summary>
        /// Period in milliseconds for both timers: 20 000 ms gives one tick every 20 s.
        /// </summary>
        public static int TimerCallBackTimeOut = 20000;

        /// <summary>
        /// Read once from settings when the type initialises; Info shows the rating medal only when
        /// the revenue entry's kitchen_id equals this value.
        /// </summary>
        public static int KitchenId = Settings.Default.KitchenId;


        public static List<string> Items { get; set; }

        /// <summary>
        /// Result of the latest GetDesktopColor call; it is static, so every instance and every
        /// timer tick share it.
        /// </summary>
        public static bool BlockWindow { get; set; }


        public MainWindow()
        {
         
            try
            {
                InitializeComponent();
                // AutoHide first runs after 1 s and Info after 10 s, then each repeats every
                // TimerCallBackTimeOut ms on thread-pool threads rather than on the UI thread.
                CheckScreen = new Timer(AutoHide, null, 1000, TimerCallBackTimeOut);

                CheckInfo = new Timer(Info, null, 10000, TimerCallBackTimeOut);
               
                this.Topmost = true;
            }
            catch(Exception ex)
            {
                PluginContext.Log.Error("==============================================Error In Constructor<<<<>>>> test" + ex);
                return;
            }
            
        }

        /// <summary>
        /// Copies the latest WebSocket responses into the view model. A null response or member
        /// throws, and the outer handler logs it; every property not yet set on that tick keeps its
        /// previous value.
        /// </summary>
        private void Info(object obj)
        {
            try
            {


                //Внутренние переменные для используемые в информеции
                WPFNotify dataC = (WPFNotify)Resources["ViewModel"];

                List<RecentOrderClosed> list = WebSocket.OrderClosedResponse.recent_orders;

                double kitchenTime = WebSocket.OrderClosedResponse.average_ticket_time;
                double ato = WebSocket.AuditResponse.current_audit.value;
                string atoName = WebSocket.AuditResponse.current_audit.perform_status;
                DateTime creationData = WebSocket.AuditResponse.current_audit.creation_date;

               //Внутренние переменные для соьлюдения условия
                int revenueKitchenId = WebSocket.RevenueResponse.current.kitchen_id;

                double revenueData = WebSocket.RevenueResponse.current.value;
                int rating = WebSocket.RevenueResponse.current.rating;

                List<CurrentCsr> currentCsrsList = WebSocket.CsrResponse.current_csr;

                



                // The group separator is a space and the decimal separator is a run of spaces.
                // Revenue is truncated to int first, so N2 always ends in 00. For example,
                // 1234567.89 becomes "1 234 567", then the spaces, then "00".
                NumberFormatInfo format = new NumberFormatInfo();
                format.NumberGroupSeparator = " ";
                format.NumberDecimalSeparator = "              ";

                // The casts truncate, so 12.9 minutes shows as "12 мин" and 87.6 shows as "87%".
                dataC.MidTime = $"{(int)kitchenTime} мин";
                dataC.ATORate = $"{(int)ato}%";
                dataC.DateAto = creationData.ToString();

                int revenue = (int)revenueData;
                dataC.RevenueRate = revenue.ToString("N2", format);

                // Only the first three recent orders fill Order1 to Order3, and any further orders
                // are ignored. With fewer than three, the remaining slots keep the previous tick's
                // text.
                int check = 0;
                foreach (var val in list)
                {
                    if (check == 0)
                    {
                        dataC.Order1 = $"№ {val.receipt_number}";
                        dataC.TimeOrder1 = $"{(int)val.ticket_time} мин";
                    }

                    if (check == 1)
                    {
                        dataC.Order2 = $"№ {val.receipt_number}";
                        dataC.TimeOrder2 = $"{(int)val.ticket_time} мин";
                    }

                    if (check == 2)
                    {
                        dataC.Order3 = $"№ {val.receipt_number}";
                        dataC.TimeOrder3 = $"{(int)val.ticket_time} мин";
                    }
                    check++;
                }

                var reviewCount = 0;


                // This block has its own try, so a missing review list is logged without skipping
                // the CSR, audit and rating updates below.
                try
                {
                    foreach (var val in WebSocket.ReviewInitResponse.reviews)
                    {
                        // Only the first review is shown. A type other than NEGATIVE or POSITIVE
                        // leaves the previous background.
                        if (reviewCount == 0)
                        {
                            dataC.Review1 = $"Отзыв от {val.creation_date} \r\n {val.text}";

                            if (val.type == "NEGATIVE")
                            {
                                dataC.ReviewBack = Brushes.LightPink;
                            }

                            if (val.type == "POSITIVE")
                            {
                                dataC.ReviewBack = Brushes.LightGreen;
                            }
                        }
                        reviewCount++;
                    }
                }
                catch (Exception ex)
                {
                    PluginContext.Log.Info($"No data {ex}");
                }

                

                // Each KITCHEN entry overwrites the one before, so with several entries the last
                // one wins. A status outside the four known names still updates CpData but keeps
                // the previous icons and colour.
                foreach (var val in currentCsrsList)
                {
                    if (val.area == "KITCHEN")
                    {
                        dataC.CpData = $"{val.value}%";
                        string cp_level = val.perform_status;

                        // Each known status makes at most one of the three faces visible, and
                        // UNKNOWN hides all three.
                        if (cp_level == "OK")
                        {
                            dataC.Fearful2Visibility = Visibility.Hidden;
                            dataC.Glass2Visibility = Visibility.Visible;
                            dataC.Neutral2Visibility = Visibility.Hidden;
                            dataC.CpDataText = Brushes.Green;
                           
                        }
                        if (cp_level == "NORMAL")
                        {
                            dataC.Fearful2Visibility = Visibility.Hidden;
                            dataC.Glass2Visibility = Visibility.Hidden;
                            dataC.Neutral2Visibility = Visibility.Visible;
                            dataC.CpDataText = Brushes.Gold;
                        }
                        if (cp_level == "POOR")
                        {
                            dataC.Fearful2Visibility = Visibility.Visible;
                            dataC.Glass2Visibility = Visibility.Hidden;
                            dataC.Neutral2Visibility = Visibility.Hidden;
                            dataC.CpDataText = Brushes.Red;
                        }
                        if (cp_level == "UNKNOWN")
                        {
                            dataC.Fearful2Visibility = Visibility.Hidden;
                            dataC.Glass2Visibility = Visibility.Hidden;
                            dataC.Neutral2Visibility = Visibility.Hidden;
                            dataC.CpDataText = Brushes.Black;
                        }
                    }
                }

                // Applies the same status mapping as the kitchen CSR block, here to the audit
                // status and its own icon set.
                if (atoName == "OK")
                {
                    dataC.GlassVisibility = Visibility.Visible;
                    dataC.NeutralVisibility = Visibility.Hidden;
                    dataC.FearfulVisibility = Visibility.Hidden;
                    dataC.ATORateColor = Brushes.Green;
                }
                if (atoName == "NORMAL")
                {
                    dataC.GlassVisibility = Visibility.Hidden;
                    dataC.NeutralVisibility = Visibility.Visible;
                    dataC.FearfulVisibility = Visibility.Hidden;
                    dataC.ATORateColor = Brushes.Gold;
                }
                if (atoName == "POOR")
                {
                    dataC.GlassVisibility = Visibility.Hidden;
                    dataC.NeutralVisibility = Visibility.Hidden;
                    dataC.FearfulVisibility = Visibility.Visible;
                    dataC.ATORateColor = Brushes.Red;
                }
                if (atoName == "UNKNOWN")
                {
                    dataC.GlassVisibility = Visibility.Hidden;
                    dataC.NeutralVisibility = Visibility.Hidden;
                    dataC.FearfulVisibility = Visibility.Hidden;
                    dataC.ATORateColor = Brushes.Black;
                }



                // Maps this kitchen's rating to a medal: 1 is gold, 2 silver, 3 bronze, and above
                // 3 shows none. A rating of 0 or below, or another kitchen's id, leaves the
                // previous medals.
                if (revenueKitchenId == KitchenId)
                {
                    if (rating == 1)
                    {
                        dataC.GoldVisibility = Visibility.Visible;
                        dataC.SilVisibility = Visibility.Hidden;
                        dataC.BronVisibility = Visibility.Hidden;
                    }
                    if (rating == 2)
                    {
                        dataC.GoldVisibility = Visibility.Hidden;
                        dataC.SilVisibility = Visibility.Visible;
                        dataC.BronVisibility = Visibility.Hidden;
                    }
                    if (rating == 3)
                    {
                        dataC.GoldVisibility = Visibility.Hidden;
                        dataC.SilVisibility = Visibility.Hidden;
                        dataC.BronVisibility = Visibility.Visible;
                    }
                    if (rating > 3)
                    {
                        dataC.GoldVisibility = Visibility.Hidden;
                        dataC.SilVisibility = Visibility.Hidden;
                        dataC.BronVisibility = Visibility.Hidden;
                    }
                }


            }
            catch (Exception ex)
            {
                PluginContext.Log.Info($"Error {ex}");

            }
        }

         
        /// <summary>
        /// Captures the whole primary screen into a bitmap on every call. BlockWindow becomes true
        /// only when the pixel at (x, y) is exactly R = G = B = 85. Coordinates outside the screen
        /// make GetPixel throw, for example x = 1460 on a screen 1366 pixels wide; the catch logs
        /// it and BlockWindow keeps its previous value.
        /// </summary>
        private static void GetDesktopColor(int x, int y)
        {
            try 
            { 
                using (var captureScreen = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height))
                using (Graphics g = Graphics.FromImage(captureScreen))
                {
                    g.CopyFromScreen(System.Windows.Forms.Screen.PrimaryScreen.Bounds.X, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Y, 0, 0,
                        System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);

                    Color pixelColor = captureScreen.GetPixel(x, y);

                    PluginContext.Log.Info("Цвет пикселя x:" + x + " y:" + y + "= " + pixelColor.ToString());

                   
                    if(pixelColor.R == 85 && pixelColor.B == 85 && pixelColor.G == 85)
                    {
                        BlockWindow = true;
                    }
                    else
                    {
                        BlockWindow = false;
                    }
                    
                    PluginContext.Log.Info(BlockWindow.ToString());

                }
            }
            catch(Exception ex)
            {
                PluginContext.Log.Error("Failed pixel difinition" + ex);
            }
           
        }


        /// <summary>
        /// Queued on the UI dispatcher, so timer threads and Button can call it.
        /// </summary>
        public void Show()
        {

            UiDispatcher.DispatcherCallback(new Action(() => {
                this.Visibility = Visibility.Visible;
            }));


        }


        /// <summary>
        /// Queued on the UI dispatcher like Show, so AutoHide's timer thread can use it.
        /// </summary>
        public void Hide()
        {
            UiDispatcher.DispatcherCallback(new Action(() => {
                this.Visibility = Visibility.Hidden;
            }));

        }

        /// <summary>
        /// Samples four points on row 840 one after another. Each sample is followed by a queued
        /// check that hides the window unless that point had the marker colour, so the window stays
        /// only when all four matched. Each check reads the flag as it was right after its own
        /// sample, not BlockWindow, which later samples overwrite.
        /// </summary>
        private void AutoHide(Object obj)
        {
            // The screen captures happen on the timer thread, and only the Hide checks go to the
            // dispatcher. Nothing in this method makes the window visible again; within this file,
            // only Show does.
            GetDesktopColor(50, 840);
            bool blockWindow1 = BlockWindow;
            UiDispatcher.DispatcherCallback(new Action(() => {
                if (!blockWindow1)
                {
                    Hide();
                }
            }));
            GetDesktopColor(390, 840);
            bool blockWindow2 = BlockWindow;
            UiDispatcher.DispatcherCallback(new Action(() => {
                if (!blockWindow2)
                {
                    Hide();
                }
            }));
            GetDesktopColor(800, 840);
            bool blockWindow3 = BlockWindow;
            UiDispatcher.DispatcherCallback(new Action(() => {
                if (!blockWindow3)
                {
                    Hide();
                }
            }));
            GetDesktopColor(1460, 840);
            bool blockWindow4 = BlockWindow;
            UiDispatcher.DispatcherCallback(new Action(() => {
                if (!blockWindow4)
                {
                    Hide();
                }

            }));

        }

        /// <summary>
        /// This handler already runs on the UI thread, so it sets Visibility directly instead of
        /// calling Hide.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
        }
        
        public void Dispose()
        {

        }


    }
}
