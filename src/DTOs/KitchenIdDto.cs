/*
 * Payload sent as the connection_success event, carrying this kitchen's id.
 */
namespace LormeDor.Front.Plugin.KitchenScreenRating.DTOs
{
    internal class KitchenIdDto
    {
        public int kitchen_id { get; set; }
    }
}
