// Stand-in for the dashboard service that the plug-in's feed (WebSocket.Ws) connects to; the real
// service can't be had here. A socket.io 4 server on namespace /dashboard: on each
// connection_success it sends that kitchen's five events, worked out from a JSON data file, and it
// sends them again to every identified kitchen when the file changes.
// Usage: node server.js PORT DATA_FILE
const fs = require('fs');
const http = require('http');
const { Server } = require('socket.io');

const [port, dataFile] = process.argv.slice(2);
if (!port || !dataFile) {
  console.error('usage: node server.js PORT DATA_FILE');
  process.exit(2);
}

const byDateDesc = (a, b) => new Date(b.creation_date) - new Date(a.creation_date);

// Rank (1 = highest value) of kitchen id among the kitchens that have an entry.
function rank(entries, id) {
  const sorted = entries.filter((e) => e.record).sort((a, b) => b.record.value - a.record.value);
  return sorted.findIndex((e) => e.kitchen.id === id) + 1;
}

// The kitchen's latest (index 0) or earlier (index 1) record, with its rank among the kitchens.
function record(kitchens, kitchen, recordsOf, index, fields) {
  const entries = kitchens.map((k) => ({ kitchen: k, record: [...(recordsOf(k) || [])].sort(byDateDesc)[index] }));
  const own = entries.find((e) => e.kitchen === kitchen).record;
  return own && { kitchen_id: kitchen.id, ...fields, ...own, rating_position: rank(entries, kitchen.id) };
}

function events(data, id) {
  const kitchens = data.kitchens;
  const kitchen = kitchens.find((k) => k.id === id);
  if (!kitchen) return null;

  const ranked = [...kitchens].sort((a, b) => b.revenue - a.revenue);
  const place = (i) => ranked[i] && {
    kitchen_id: ranked[i].id, kitchen_name: ranked[i].name, value: ranked[i].revenue, rating: i + 1,
  };
  const at = ranked.indexOf(kitchen);

  const orders = [...kitchen.orders].sort(byDateDesc).map((o) => ({
    ...o,
    kitchen_id: id,
    ticket_time: (new Date(o.cooking_end) - new Date(o.cooking_start)) / 60000,
  }));
  const average = orders.reduce((sum, o) => sum + o.ticket_time, 0) / (orders.length || 1);

  const areas = Object.keys(kitchen.csr);
  const csr = (index) => areas
    .map((area) => record(kitchens, kitchen, (k) => k.csr[area], index, { area }))
    .filter(Boolean);

  return {
    revenue: { current: place(at), closest_high: place(at - 1), closest_low: place(at + 1) },
    order_closed: { kitchen_id: id, average_ticket_time: average, recent_orders: orders },
    audit_updated_event: {
      kitchen_id: id,
      current_audit: record(kitchens, kitchen, (k) => k.audits, 0),
      previous_audit: record(kitchens, kitchen, (k) => k.audits, 1),
    },
    csr_updated_event: { kitchen_id: id, current_csr: csr(0), previous_csr: csr(1) },
    review_init: {
      reviews: [...kitchen.reviews].sort(byDateDesc).map((r) => ({ ...r, kitchen_id: id })),
    },
  };
}

function send(socket) {
  const all = events(JSON.parse(fs.readFileSync(dataFile, 'utf8')), socket.data.kitchenId);
  if (!all) return console.log(`no kitchen ${socket.data.kitchenId} in ${dataFile}`);
  for (const [name, payload] of Object.entries(all)) socket.emit(name, payload);
}

const httpServer = http.createServer();
const io = new Server(httpServer);
const dashboard = io.of('/dashboard');
dashboard.on('connection', (socket) => {
  console.log(`connected ${socket.id}`);
  socket.on('connection_success', (body) => {
    socket.data.kitchenId = Number(body && body.kitchen_id);
    console.log(`kitchen ${socket.data.kitchenId} on ${socket.id}`);
    send(socket);
  });
});

fs.watchFile(dataFile, { interval: 500 }, () => {
  for (const socket of dashboard.sockets.values()) {
    if (socket.data.kitchenId !== undefined) send(socket);
  }
});

httpServer.listen(Number(port), '127.0.0.1');
console.log(`dashboard stand-in on 127.0.0.1 port ${port}, namespace /dashboard, data ${dataFile}`);
