/*
 * Plugin entry point that first waits for WebSocket.Ws to finish on a thread-pool task, then
 * queues creation of the two windows on the UI dispatcher. It keeps both windows in static
 * properties that Button reads, so MainWindow is created and hidden before Button. Dispose closes
 * both windows through the dispatcher and disposes every subscription on the stack, newest first.
 */
using System;
using System.Windows;
using System.Threading.Tasks;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using LormeDor.Front.Plugin.KitchenScreenRating.Properties;
using LormeDor.Front.UI;
using LormeDor.Front.Plugin.KitchenScreenRating.DTOs;
using System.Collections.Generic;

namespace LormeDor.Front.Plugin.KitchenScreenRating
{
    [PluginLicenseModuleId(21016318)]
    public class KitchenScreenRatingPlugin : IFrontPlugin
    {
        public static MainWindow dialog { get; set; }

        public static Button button { get; set; }
        
        /// <summary>
        /// Подписки.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions = new Stack<IDisposable>();

        public KitchenScreenRatingPlugin()
        {
           
            // Wait blocks construction until the task completes, so Ws has run before any window
            // is created.
            Task.Run(() => WebSocket.Ws()).Wait();
            
            
            try
            {
                
                // The windows are created inside the dispatcher callback because WPF objects
                // belong to the thread that creates them. The order matters because Button's
                // constructor copies dialog.
                UiDispatcher.DispatcherCallback(new Action(() => {
                    dialog = new MainWindow();
                    dialog.Hide();
                    button = new Button();
                    button.Visibility = Visibility.Visible;
                    // Places and sizes the button from the primary screen size;
                    // Button.PlaceOnScreen gives the numbers.
                    button.PlaceOnScreen();
                
                }));


                PluginContext.Log.Info("Initializing window");
            }
            
            
            catch (Exception ex)
            {
                PluginContext.Log.Error("\n =========================== \n" + ex);

            }


        }

      

        public void Dispose()
        {
            // Queued after the windows' creation on the same dispatcher, so both exist here.
            UiDispatcher.DispatcherCallback(new Action(() => {
                dialog.Close();
                button.Close();
            }));
            while (subscriptions.Count > 0)
            {
                subscriptions.Pop().Dispose();
            }
            PluginContext.Log.Info("Disposing plugin");
        }

        
    }
}
