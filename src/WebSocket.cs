/*
 * Opens a Socket.IO connection to the dashboard URL from settings, announces this kitchen's id on
 * connect, and stores each dashboard event's payload in a static field. Ws builds the client,
 * wires the logging and connect handlers, then awaits ConnectAsync. On each connect,
 * Socket_OnConnected registers one handler per event name. Each handler deserializes its payload
 * into a DTO and replaces the matching static field, and the method then emits connection_success
 * through SendKitchenId. The static fields are the shared state: each is null until its first
 * event and afterwards holds the latest payload.
 */
using LormeDor.Front.Plugin.KitchenScreenRating.DTOs;
using Resto.Front.Api;
using System;
using System.Threading.Tasks;

namespace LormeDor.Front.Plugin.KitchenScreenRating
{
    public class WebSocket
    {
        /// <summary>
        /// Read once, when the class is first used; a later change to the KitchenId setting is not
        /// picked up by this field.
        /// </summary>
        public static int Id = Properties.Settings.Default.KitchenId;

        public static AuditUpdatedEvent AuditResponse;

        public static ReviewInit ReviewInitResponse;

        public static OrderClosed OrderClosedResponse;

        public static Revenue RevenueResponse;

        public static CsrUpdatedEvent CsrResponse;

        public static async Task Ws()
        {
            // new Uri throws if the DashboardUrl setting is not a valid absolute URI, so Ws fails
            // before any connection attempt.
            Uri uri = new Uri(Properties.Settings.Default.DashboardUrl);
            // EIO = 4 selects Engine.IO protocol version 4, and the transport is fixed to
            // WebSocket.
            var socket = new SocketIOClient.SocketIO(uri, new SocketIOClient.SocketIOOptions
            {
                EIO = 4,
                Transport = SocketIOClient.Transport.TransportProtocol.WebSocket
            });

            socket.OnConnected += Socket_OnConnected;

            socket.OnDisconnected += Socket_OnDisconnected;
            socket.OnReconnectAttempt += Socket_OnReconnecting;


            // Logs every incoming event's name and raw payload text, whatever the event.
            socket.OnAny((name, response) =>
            {

                PluginContext.Log.Info(name);
                PluginContext.Log.Info(response.ToString());
            });

            socket.On("*", response => {
                string args = response.GetValue<string>();

            });


            socket.OnConnected += (async (sender, e) => await SendKitchenId(socket));



            await socket.ConnectAsync();

        }



        /// <summary>
        /// e is the reconnect attempt number supplied by the client.
        /// </summary>
        private static void Socket_OnReconnecting(object sender, int e)
        {
            PluginContext.Log.Info(DateTime.Now + " Reconnecting: attempt = " + e);
        }

        private static void Socket_OnDisconnected(object sender, string e)
        {
            PluginContext.Log.Info("disconnect: " + e);

        }

        /// <summary>
        /// async void so it fits the event signature. The handlers are added before the emit, so the
        /// server's answer to it is kept.
        /// </summary>
        private static async void Socket_OnConnected(object sender, EventArgs e)
        {

            PluginContext.Log.Info("Socket_OnConnected");
            var socket = sender as SocketIOClient.SocketIO;
            PluginContext.Log.Info("Socket.Id:" + socket.Id);
            // Each handler replaces its static field wholesale. If GetValue throws on a payload
            // that does not fit the DTO, the assignment never runs and the field keeps its
            // previous value.
            socket.On("audit_updated_event", response =>
            {
                AuditResponse = response.GetValue<AuditUpdatedEvent>();

            });
            socket.On("review_init", response =>
            {
                ReviewInitResponse = response.GetValue<ReviewInit>();

            });
            socket.On("order_closed", response =>
            {
                OrderClosedResponse = response.GetValue<OrderClosed>();

            });
            socket.On("revenue", response =>
            {
                RevenueResponse = response.GetValue<Revenue>();

            });
            socket.On("csr_updated_event", response =>
            {
                CsrResponse = response.GetValue<CsrUpdatedEvent>();
            });
            await SendKitchenId(socket);
        }

        /// <summary>
        /// Sends connection_success with this kitchen's id; a failed emit is logged, since the
        /// connect handlers that call it are async void and nothing would observe it.
        /// </summary>
        private static async Task SendKitchenId(SocketIOClient.SocketIO socket)
        {
            // Id is the value captured when the class was initialized, not a fresh read of the
            // setting.
            var obj = new KitchenIdDto { kitchen_id = Id };
            try
            {
                await socket.EmitAsync("connection_success", obj);
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error("connection_success not sent: " + ex);
            }
        }
    }
}
