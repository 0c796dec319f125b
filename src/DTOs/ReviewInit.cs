/*
 * Data shapes for the dashboard server's socket events. WebSocket fills them through GetValue<T>
 * when audit_updated_event, csr_updated_event, order_closed, revenue and review_init arrive.
 * Property names are the payloads' snake_case keys as they stand, so renaming one stops it from
 * being filled from the JSON. Each event has a root class here that nests the rest. The
 * current/previous pairs and the three revenue entries are separate classes with mostly matching
 * fields, not one shared type.
 */
using System;
using System.Collections.Generic;

namespace LormeDor.Front.Plugin.KitchenScreenRating.DTOs
{
    /// <summary>
    /// Audit reading after the update; its rating_position is a plain int, unlike the object-typed
    /// one in PreviousAudit.
    /// </summary>
    public class CurrentAudit
    {
        public int kitchen_id { get; set; }
        public double value { get; set; }
        public int rating_position { get; set; }
        public DateTime creation_date { get; set; }
        public string perform_status { get; set; }
    }

    public class PreviousAudit
    {
        public int kitchen_id { get; set; }
        public double value { get; set; }
        /// <summary>
        /// Typed object, so a null or non-numeric value still deserializes. The runtime type is
        /// whatever the JSON library uses for an untyped value, so readers cannot cast it straight
        /// to int.
        /// </summary>
        public object rating_position { get; set; }
        public DateTime creation_date { get; set; }
        public string perform_status { get; set; }
    }

    /// <summary>
    /// Root of audit_updated_event: the kitchen id plus its current and previous audit readings.
    /// </summary>
    public class AuditUpdatedEvent
    {
        public int kitchen_id { get; set; }
        public CurrentAudit current_audit { get; set; }
        public PreviousAudit previous_audit { get; set; }
    }

    public class CurrentCsr
    {
        public int kitchen_id { get; set; }
        public string area { get; set; }
        public double value { get; set; }
        public int rating_position { get; set; }
        public DateTime creation_date { get; set; }
        public DateTime reporting_period_start { get; set; }
        public string perform_status { get; set; }
    }

    public class PreviousCsr
    {
        public int kitchen_id { get; set; }
        public string area { get; set; }
        public double value { get; set; }
        public int rating_position { get; set; }
        public DateTime creation_date { get; set; }
        public DateTime reporting_period_start { get; set; }
        public string perform_status { get; set; }
    }

    /// <summary>
    /// Root of csr_updated_event. Each list can hold several entries, each tagged with its own
    /// area, and a list stays null if its key is absent from the payload.
    /// </summary>
    public class CsrUpdatedEvent
    {
        public int kitchen_id { get; set; }
        public List<CurrentCsr> current_csr { get; set; }
        public List<PreviousCsr> previous_csr { get; set; }
    }
    public class ItemOrderClosed
    {
        public string id { get; set; }
        public string name { get; set; }
        public string status { get; set; }
    }

    public class RecentOrderClosed
    {
        public string id { get; set; }
        public int receipt_number { get; set; }
        public int kitchen_id { get; set; }
        public double sum { get; set; }
        public List<ItemOrderClosed> items { get; set; }
        public string delivery_status { get; set; }
        public int marketplace_id { get; set; }
        public string comment { get; set; }
        public string external_id { get; set; }
        public string processing_status { get; set; }
        public DateTime complete_before { get; set; }
        public DateTime creation_date { get; set; }
        /// <summary>
        /// Nullable, so an order with no close time reads as null instead of a date.
        /// </summary>
        public DateTime? closed_date { get; set; }
        public string delivery_type { get; set; }
        public bool is_deleted { get; set; }
        /// <summary>
        /// A double here, while Order.ticket_time is int?, so the same key is typed differently in
        /// the two events.
        /// </summary>
        public double ticket_time { get; set; }
        public DateTime cooking_start { get; set; }
        public DateTime cooking_end { get; set; }
    }

    /// <summary>
    /// Root of order_closed: the kitchen id, an average ticket time and the recent_orders list,
    /// carried side by side.
    /// </summary>
    public class OrderClosed
    {
        public int kitchen_id { get; set; }
        public double average_ticket_time { get; set; }
        public List<RecentOrderClosed> recent_orders { get; set; }
    }
    public class Current
    {
        public int kitchen_id { get; set; }
        public string kitchen_name { get; set; }
        public double value { get; set; }
        public int rating { get; set; }
        public bool show_rating { get; set; }
        public DateTime creation_date { get; set; }
    }

    public class ClosestHigh
    {
        public int kitchen_id { get; set; }
        public string kitchen_name { get; set; }
        public double value { get; set; }
        public int rating { get; set; }
        public bool show_rating { get; set; }
        public DateTime creation_date { get; set; }
    }

    public class ClosestLow
    {
        public int kitchen_id { get; set; }
        public string kitchen_name { get; set; }
        public double value { get; set; }
        public int rating { get; set; }
        public bool show_rating { get; set; }
        public DateTime creation_date { get; set; }
    }

    /// <summary>
    /// Root of revenue. current, closest_high and closest_low share one field layout, each with a
    /// show_rating flag next to its rating.
    /// </summary>
    public class Revenue
    {
        public Current current { get; set; }
        public ClosestHigh closest_high { get; set; }
        public ClosestLow closest_low { get; set; }
    }


    public class ItemReview
    {
        public string id { get; set; }
        public string name { get; set; }
        public string status { get; set; }
    }

    public class Order
    {
        public string id { get; set; }
        public int receipt_number { get; set; }
        public int kitchen_id { get; set; }
        public double sum { get; set; }
        public List<ItemReview> items { get; set; }
        public string delivery_status { get; set; }
        public int marketplace_id { get; set; }
        public string comment { get; set; }
        public string external_id { get; set; }
        public string processing_status { get; set; }
        public DateTime complete_before { get; set; }
        public DateTime creation_date { get; set; }
        /// <summary>
        /// closed_date, cooking_start and cooking_end are untyped object here, so they keep the raw
        /// JSON value, including null, without being parsed as dates the way RecentOrderClosed
        /// parses them.
        /// </summary>
        public object closed_date { get; set; }
        public string delivery_type { get; set; }
        public bool is_deleted { get; set; }
        /// <summary>
        /// Nullable int, so a missing or null ticket time reads as null.
        /// </summary>
        public int? ticket_time { get; set; }
        public object cooking_start { get; set; }
        public object cooking_end { get; set; }
    }

    /// <summary>
    /// One review; order holds the linked order in Order's looser typing.
    /// </summary>
    public class Review
    {
        public string id { get; set; }
        public int kitchen_id { get; set; }
        public string type { get; set; }
        public DateTime creation_date { get; set; }
        public string text { get; set; }
        public Order order { get; set; }
    }
    /// <summary>
    /// Root of review_init: the list of reviews and the creation_date of the batch as a whole.
    /// </summary>
    public class ReviewInit
    {
        public List<Review> reviews { get; set; }
        public DateTime creation_date { get; set; }
    }
}
