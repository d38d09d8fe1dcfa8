/* Stand-in for libspark's replay/simulation exports: the simulated order sink of 005 Native.cs
   (create_order_sink, destroy_order_sink, place_order, modify_order, cancel_order).

   An order reaches the simulated exchange after the incoming latency; every report the exchange makes
   reaches the client after the outgoing latency (both in ns, on the clock of the replay driver that has
   this sink as its md_observer). The client sees a PENDING_WORKING record at once, WORKING once the
   exchange took the order, then fills and COMPLETED / CANCELED / REJECTED_BY_SPARK records.
   The exchange fills live orders against the book (ChannelUpdate.direct, else .bbo) and the trades
   (.last_trade, .trades_summary) of the market data the driver replays:
   - arriving (or modified), an order takes every opposite level its price reaches (buy: ask <= price,
     sell: bid >= price; a market order: any level) at that level's price;
   - resting, it fills at its own price when a book update shows opposite levels at or through it;
     one update's displayed size is shared out once among our orders, oldest first;
   - FillModel Cross (2): only the two book rules. Base (1) and UNKNOWN_FILLMODEL (0): also a trade
     printed at or through a resting order's price (buy: trade <= price, sell: trade >= price) fills it
     at its own price, up to the trade's size.
   IOC and market orders cancel what is left after arriving. The venue is only recorded. */
#include "replay.h"
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { E_ARRIVE, E_MODIFY, E_CANCEL, E_STATUS, E_FILL };
typedef struct ev { struct ev *next; uint64_t due; int kind, status; order_t *o; double px; int64_t qty; buf_t msg; } ev_t;
#define MAXLV 32
typedef struct book { struct book *next; uint32_t key; char *desc; int n[2]; double px[2][MAXLV]; int64_t sz[2][MAXLV]; } book_t;
struct sink { int venue, model, pumping, dead; uint64_t in_ns, out_ns, now, nfills; rec_cb_t scb, fcb; driver_t *drv;
              order_t *orders; ev_t *evs; book_t *books; };

static uint64_t now_of(sink_t *s) { return s->drv ? s->drv->now : s->now; }
static int reaches(const order_t *o, double p)
{
    double tol = 1e-9 * (fabs(o->px) + 1);
    return o->market || (o->side == SIDE_BUY ? p <= o->px + tol : p >= o->px - tol);
}

int sec_info(const uint8_t *p, size_t n, uint32_t *id, char *desc, size_t cap)
{
    static const uint32_t ex[] = { 200, 210, 220, 230, 240, 250 };   /* glbx cboe cfe ice cqg general */
    uint64_t v, l; const uint8_t *d, *s;
    *id = (uint32_t)pb_get(p, n, 10);
    *desc = 0;
    for (int i = 0; i < 6; i++)
        if (sp_pb_find(p, p + n, ex[i], &v, &d) && sp_pb_find(d, d + v, ex[i] == 230 ? 15 : 20, &l, &s))
            snprintf(desc, cap, "%.*s", (int)l, (const char *)s);
    return *id != 0;
}

static book_t *book_get(sink_t *s, uint32_t key)
{
    book_t *b;
    for (b = s->books; b && b->key != key; b = b->next) ;
    if (!b) { b = calloc(1, sizeof *b); b->key = key; b->next = s->books; s->books = b; }
    return b;
}

void sink_security(sink_t *s, uint32_t key, const char *desc)
{
    if (!s || !key) return;
    book_t *b = book_get(s, key);
    if (desc && *desc && (!b->desc || strcmp(b->desc, desc))) { free(b->desc); b->desc = sp_dup(desc); }
}

/* BookMessage bids 10 / asks 11 (TopBookMessage bid 10 / ask 11 alike): PriceSizeMessage mantissa 1, exponent 2, size 3 */
static void read_book(book_t *b, const uint8_t *p, const uint8_t *end)
{
    uint32_t f; int wt; uint64_t v; const uint8_t *d;
    b->n[0] = b->n[1] = 0;
    while (sp_pb_next(&p, end, &f, &wt, &v, &d) > 0) {
        int side = f - 10, i;
        if (wt != 2 || side < 0 || side > 1 || (i = b->n[side]) >= MAXLV) continue;
        b->sz[side][i] = (int64_t)pb_get(d, v, 3);
        b->px[side][i] = (double)(int64_t)pb_get(d, v, 1) * pow(10, unzig(pb_get(d, v, 2)));
        if (b->sz[side][i] > 0) b->n[side]++;
    }
}

static ev_t *post(sink_t *s, uint64_t due, int kind, order_t *o)
{
    ev_t *e = calloc(1, sizeof *e), **pp = &s->evs;
    e->due = due; e->kind = kind; e->o = o;
    while (*pp && (*pp)->due <= due) pp = &(*pp)->next;
    e->next = *pp; *pp = e;
    return e;
}

static void ts(buf_t *b, uint32_t field, uint64_t ns)   /* google.protobuf.Timestamp seconds 1, nanos 2 */
{
    buf_t t = { 0 };
    if (ns / 1000000000) sp_pb_uint(&t, 1, ns / 1000000000);
    if (ns % 1000000000) sp_pb_uint(&t, 2, ns % 1000000000);
    sp_pb_bytes(b, field, t.p, t.n);
    free(t.p);
}

/* an OrderRecord, made at exchange time t, reaching the client at due */
static void report(sink_t *s, order_t *o, int status, uint64_t t, uint64_t due, const char *msg)
{
    ev_t *e = post(s, due, E_STATUS, o);
    buf_t def = { 0 }, st = { 0 };
    e->status = status;
    sp_pb_uint(&e->msg, 1, o->key);
    ts(&e->msg, 3, o->created);
    ts(&e->msg, 4, t);
    /* OrderDefinition: the given bytes, then security_key 1, side 2, external_order_id 20 = security desc */
    sp_put(&def, o->def.p, o->def.n);
    sp_pb_uint(&def, 1, o->sec); sp_pb_uint(&def, 2, o->side); sp_pb_string(&def, 20, o->desc);
    sp_pb_bytes(&e->msg, 5, def.p, def.n);
    /* OrderState: status 1, price 2, quantity 3, filled_quantity 4, last_price 6, avg_price 7, last_msg 8 */
    sp_pb_uint(&st, 1, status); sp_pb_double(&st, 2, o->px); sp_pb_uint(&st, 3, o->qty);
    sp_pb_uint(&st, 4, o->filled); sp_pb_double(&st, 6, o->last); sp_pb_double(&st, 7, o->avg);
    if (msg) sp_pb_string(&st, 8, msg);
    sp_pb_bytes(&e->msg, 6, st.p, st.n);
    free(def.p); free(st.p);
}

static void done(sink_t *s, order_t *o, int status, uint64_t t, const char *msg)
{
    o->live = 0; o->done = 1;
    report(s, o, status, t, t + s->out_ns, msg);
}

static void fill(sink_t *s, order_t *o, double px, int64_t q, uint64_t t, int aggr)
{
    ev_t *e = post(s, t + s->out_ns, E_FILL, o);
    char id[48];
    o->avg = (o->avg * o->filled + px * q) / (o->filled + q);
    o->filled += q; o->last = px;
    snprintf(id, sizeof id, "%u-%llu", o->key, (unsigned long long)++s->nfills);
    /* Fill: order_key 1, security_key 2, exec_id 3, last_price 4, side 5, last_shares 6, fill_key 7,
       timestamp 8, aggressor_indicator 21 (1 aggressor, 2 resting), external_order_id 50 */
    sp_pb_uint(&e->msg, 1, o->key); sp_pb_uint(&e->msg, 2, o->sec); sp_pb_string(&e->msg, 3, id);
    sp_pb_double(&e->msg, 4, px); sp_pb_uint(&e->msg, 5, o->side); sp_pb_double(&e->msg, 6, (double)q);
    sp_pb_string(&e->msg, 7, id); ts(&e->msg, 8, t); sp_pb_uint(&e->msg, 21, aggr ? 1 : 2);
    sp_pb_string(&e->msg, 50, o->desc);
    if (o->filled >= o->qty) done(s, o, OS_COMPLETED, t, NULL);
    else report(s, o, OS_WORKING, t, t + s->out_ns, NULL);
}

static void take(sink_t *s, order_t *o, book_t *b, int64_t sz[2][MAXLV], uint64_t t, int aggr)
{
    int opp = o->side == SIDE_BUY;   /* asks for a buy */
    for (int i = 0; i < b->n[opp] && !o->done; i++)
        if (sz[opp][i] > 0 && reaches(o, b->px[opp][i])) {
            int64_t q = o->qty - o->filled < sz[opp][i] ? o->qty - o->filled : sz[opp][i];
            sz[opp][i] -= q;
            fill(s, o, aggr ? b->px[opp][i] : o->px, q, t, aggr);
        }
}

static void aggress(sink_t *s, order_t *o, uint64_t t)
{
    book_t *b = book_get(s, o->sec);
    int64_t sz[2][MAXLV];
    memcpy(sz, b->sz, sizeof sz);
    take(s, o, b, sz, t, 1);
    if (!o->done && (o->ioc || o->market)) done(s, o, OS_CANCELED, t, "IOC remainder cancelled");
}

static void trade(sink_t *s, uint32_t key, double px, int64_t size, uint64_t t)
{
    for (order_t *o = s->orders; o && size > 0; o = o->next)
        if (o->live && o->sec == key && !o->market && reaches(o, px)) {
            int64_t q = o->qty - o->filled < size ? o->qty - o->filled : size;
            size -= q;
            fill(s, o, o->px, q, t, 0);
        }
}

void sink_md(sink_t *s, uint32_t key, const uint8_t *p, size_t n)
{
    uint32_t f, id; int wt; uint64_t v, l; const uint8_t *d, *x, *q = p, *end = p + n;
    char desc[256];
    if (!s) return;
    uint64_t t = now_of(s);
    book_t *b = book_get(s, key);
    if (sp_pb_find(p, end, 2, &v, &d)) { sec_info(d, v, &id, desc, sizeof desc); sink_security(s, key, desc); }
    if (sp_pb_find(p, end, 3, &v, &d) || sp_pb_find(p, end, 7, &v, &d)) {
        int64_t sz[2][MAXLV];
        read_book(b, d, d + v);
        memcpy(sz, b->sz, sizeof sz);
        for (order_t *o = s->orders; o; o = o->next)
            if (o->live && o->sec == key) take(s, o, b, sz, t, 0);
    }
    if (s->model == FM_CROSS) return;
    while (sp_pb_next(&q, end, &f, &wt, &v, &d) > 0) {
        if (wt != 2) continue;
        if (f == 6)   /* TradeMessage: mantissa 4, exponent 5, size 6 */
            trade(s, key, (double)(int64_t)pb_get(d, v, 4) * pow(10, unzig(pb_get(d, v, 5))), pb_get(d, v, 6), t);
        if (f == 101)   /* TradesSummary.trade_summaries 1: TradeSummary price 1, exponent 2, size 3 */
            for (const uint8_t *r = d; sp_pb_next(&r, d + v, &f, &wt, &l, &x) > 0; )
                if (f == 1 && wt == 2)
                    trade(s, key, (double)(int64_t)pb_get(x, l, 1) * pow(10, unzig(pb_get(x, l, 2))), pb_get(x, l, 3), t);
    }
}

static void free_sink(sink_t *s)
{
    for (order_t *o = s->orders, *n; o; o = n) {
        n = o->next;
        if (o->algo) o->algo->o = NULL;
        free(o->clordid); free(o->desc); free(o->def.p); free(o);
    }
    for (ev_t *e = s->evs, *n; e; e = n) { n = e->next; free(e->msg.p); free(e); }
    for (book_t *b = s->books, *n; b; b = n) { n = b->next; free(b->desc); free(b); }
    if (s->drv) s->drv->sink = NULL;
    free(s);
}

void sink_pump(sink_t *s)
{
    if (!s || s->pumping) return;
    s->pumping = 1;
    for (ev_t *e; !s->dead && (e = s->evs) && e->due <= now_of(s); free(e->msg.p), free(e)) {
        order_t *o = e->o;
        s->evs = e->next;
        switch (e->kind) {
        case E_ARRIVE:
            if (!o->sec) { done(s, o, OS_REJECTED, e->due, "unknown security"); break; }
            if (o->qty <= 0 || (o->side != SIDE_BUY && o->side != SIDE_SELL)) { done(s, o, OS_REJECTED, e->due, "bad side or quantity"); break; }
            o->live = 1;
            report(s, o, OS_WORKING, e->due, e->due + s->out_ns, NULL);
            aggress(s, o, e->due);
            break;
        case E_MODIFY:
            if (!o->live) break;
            o->px = e->px; o->qty = e->qty;
            if (o->filled >= o->qty) { done(s, o, OS_COMPLETED, e->due, "modified to filled quantity"); break; }
            report(s, o, OS_WORKING, e->due, e->due + s->out_ns, NULL);
            aggress(s, o, e->due);
            break;
        case E_CANCEL:
            if (o->live) done(s, o, OS_CANCELED, e->due, NULL);
            break;
        case E_STATUS:
            o->status = e->status;
            if (s->scb) s->scb(e->msg.p, e->msg.n);
            break;
        case E_FILL:
            if (s->fcb) s->fcb(e->msg.p, e->msg.n);
            break;
        }
    }
    s->pumping = 0;
    if (s->dead) free_sink(s);
}

uint64_t sink_due(sink_t *s) { return s && s->evs ? s->evs->due : 0; }

void sink_attach(sink_t *s, driver_t *d)
{
    if (!s) return;
    if (s->drv && s->drv != d) { s->now = s->drv->now; if (d) s->drv->sink = NULL; }
    s->drv = d;
}

order_t *sink_new(sink_t *s, uint32_t key, uint32_t sec, const char *clordid, const char *desc, int side,
                  double px, int64_t qty, int market, int ioc, const uint8_t *def, size_t deflen, algo_t *algo)
{
    order_t *o = calloc(1, sizeof *o), **pp = &s->orders;
    o->s = s; o->key = key; o->sec = sec; o->clordid = sp_dup(clordid); o->desc = sp_dup(desc);
    o->side = side; o->px = o->cpx = px; o->qty = o->cqty = qty; o->market = market; o->ioc = ioc;
    o->created = now_of(s); o->status = OS_PENDING_WORKING; o->algo = algo;
    if (algo) algo->o = o;
    sp_put(&o->def, def, deflen);
    while (*pp) pp = &(*pp)->next;
    *pp = o;
    report(s, o, OS_PENDING_WORKING, o->created, o->created, NULL);
    post(s, o->created + s->in_ns, E_ARRIVE, o);
    sink_pump(s);
    return o;
}

int sink_modify(order_t *o, double px, int64_t qty)
{
    if (!o || os_terminal(o->status)) return 0;
    if (!isnan(px)) o->cpx = px;
    if (qty > 0) o->cqty = qty;
    ev_t *e = post(o->s, now_of(o->s) + o->s->in_ns, E_MODIFY, o);
    e->px = o->cpx; e->qty = o->cqty;
    sink_pump(o->s);
    return 1;
}

int sink_cancel(order_t *o)
{
    if (!o || os_terminal(o->status)) return 0;
    post(o->s, now_of(o->s) + o->s->in_ns, E_CANCEL, o);
    sink_pump(o->s);
    return 1;
}

/* ---- exports ---- */
EXPORT sink_t *create_order_sink(int32_t venue, int32_t fill_model, uint32_t in_ns, uint32_t out_ns, rec_cb_t scb, rec_cb_t fcb)
{
    sink_t *s = calloc(1, sizeof *s);
    s->venue = venue; s->model = fill_model; s->in_ns = in_ns; s->out_ns = out_ns; s->scb = scb; s->fcb = fcb;
    return s;
}

EXPORT void destroy_order_sink(sink_t *s)
{
    if (!s) return;
    pthread_mutex_lock(&rp_mu);
    if (s->pumping) s->dead = 1;   /* freed when the pump returns */
    else free_sink(s);
    pthread_mutex_unlock(&rp_mu);
}

/* OrderEntry: clordid 1, sec_desc 2, account 3, side 7, native_type 8 (49 market), quantity 10, id 21,
   mantissa 22, exponent 23, time_in_force 30 (51 IOC) */
EXPORT void place_order(sink_t *s, const uint8_t *p, int64_t len)
{
    char clordid[64] = "", desc[256] = "";
    uint64_t v; const uint8_t *d, *end = p + len;
    buf_t def = { 0 };
    if (!s || !p) return;
    pthread_mutex_lock(&rp_mu);
    if (sp_pb_find(p, end, 1, &v, &d)) snprintf(clordid, sizeof clordid, "%.*s", (int)v, (const char *)d);
    if (sp_pb_find(p, end, 2, &v, &d)) snprintf(desc, sizeof desc, "%.*s", (int)v, (const char *)d);
    if (sp_pb_find(p, end, 3, &v, &d)) sp_pb_bytes(&def, 6, d, v);   /* OrderDefinition.account */
    uint32_t key = (uint32_t)pb_get(p, len, 21), sec = 0;
    if (!key) key = (uint32_t)strtoul(clordid, NULL, 10);
    for (book_t *b = s->books; b && !sec; b = b->next)
        if (b->desc && !strcmp(b->desc, desc)) sec = b->key;
    double px = (double)(int64_t)pb_get(p, len, 22) * pow(10, unzig(pb_get(p, len, 23)));
    sink_new(s, key, sec, clordid, desc, (int)pb_get(p, len, 7), px, (int64_t)pb_get(p, len, 10),
             pb_get(p, len, 8) == 49, pb_get(p, len, 30) == 51, def.p, def.n, NULL);
    free(def.p);
    pthread_mutex_unlock(&rp_mu);
}

static order_t *find_order(sink_t *s, const char *clordid, uint64_t ts)
{
    if (!s->drv && ts) s->now = ticks_to_ns(ts);   /* no replay driver: the caller's time is the clock */
    for (order_t *o = s->orders; o; o = o->next)
        if (clordid && !strcmp(o->clordid, clordid)) return o;
    return NULL;
}

EXPORT void modify_order(sink_t *s, const char *desc, const char *clordid, double price, int64_t qty, uint64_t ts)
{
    if (!s) return;
    pthread_mutex_lock(&rp_mu);
    sink_modify(find_order(s, clordid, ts), price, qty);
    pthread_mutex_unlock(&rp_mu);
}

EXPORT void cancel_order(sink_t *s, const char *desc, const char *clordid, uint64_t ts)
{
    if (!s) return;
    pthread_mutex_lock(&rp_mu);
    sink_cancel(find_order(s, clordid, ts));
    pthread_mutex_unlock(&rp_mu);
}
