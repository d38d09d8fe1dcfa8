/* Stand-in for libspark's replay/simulation exports (005 briribex.history Native.cs, AlgoTestNativeMethods):
   declarations shared by replay.c (replay driver), ordersink.c (simulated order sink) and algodriver.c.
   Times inside are nanoseconds since 1970 UTC (the co2 SecurityChannel.time unit, what LLDateTime reads);
   arguments that C# builds from a DateTime (LLDateTime from DateTime = DateTime.Ticks) are .NET ticks. */
#ifndef REPLAY_H
#define REPLAY_H
#include "spark.h"

#define TICKS_1970 621355968000000000ULL
static inline uint64_t ticks_to_ns(uint64_t t) { return t > TICKS_1970 ? (t - TICKS_1970) * 100 : 0; }
static inline uint64_t ns_to_ticks(uint64_t ns) { return ns / 100 + TICKS_1970; }

/* one lock for all three engines; recursive, as callbacks into C# may call back in */
extern pthread_mutex_t rp_mu;

enum { SIDE_BUY = 49, SIDE_SELL = 50 };
/* briribex.api.orderman.OrderStatus numbers */
enum { OS_INACTIVE = 0, OS_WORKING = 1, OS_COMPLETED = 2, OS_CANCELED = 3, OS_ERROR = 4,
       OS_PENDING_WORKING = 6, OS_REJECTED = 7 };
/* FillModel numbers the managed enum must use */
enum { FM_UNKNOWN = 0, FM_BASE = 1, FM_CROSS = 2 };

typedef void (*md_cb_t)(uint64_t time, const uint8_t *data, uint64_t len);
typedef void (*rec_cb_t)(const uint8_t *data, uint64_t len);
typedef struct sink sink_t;
typedef struct driver driver_t;
typedef struct algo algo_t;

typedef struct order {
    struct order *next; sink_t *s; uint32_t key, sec; int side, market, ioc;
    char *clordid, *desc; buf_t def;          /* def: OrderDefinition bytes echoed in OrderRecord.def */
    double px, cpx; int64_t qty, cqty;        /* at the exchange / as last asked by the client */
    int64_t filled; double avg, last; uint64_t created;
    int live, done, status;                   /* live/done at the exchange; status as last reported */
    algo_t *algo;
} order_t;

struct driver { sink_t *sink; md_cb_t scb, mcb; int threaded, running, dead; uint64_t now;
                struct sec *secs; algo_t *algos; };
struct algo { algo_t *next; driver_t *drv; uint32_t sec; char *desc; buf_t def; order_t *o; };

/* ordersink.c, all with rp_mu held */
HIDDEN int sec_info(const uint8_t *p, size_t n, uint32_t *id, char *desc, size_t cap);   /* Security bytes */
HIDDEN void sink_security(sink_t *s, uint32_t key, const char *desc);
HIDDEN void sink_md(sink_t *s, uint32_t key, const uint8_t *upd, size_t len);   /* a ChannelUpdate */
HIDDEN void sink_pump(sink_t *s);                                               /* events due by now */
HIDDEN uint64_t sink_due(sink_t *s);                                            /* when the next event is due, 0: none */
HIDDEN void sink_attach(sink_t *s, driver_t *d);   /* d runs the sink's clock; NULL detaches */
HIDDEN order_t *sink_new(sink_t *s, uint32_t key, uint32_t sec, const char *clordid, const char *desc, int side,
                         double px, int64_t qty, int market, int ioc, const uint8_t *def, size_t deflen, algo_t *algo);
HIDDEN int sink_modify(order_t *o, double px, int64_t qty);   /* px NAN / qty 0: keep; 0 once the order is over */
HIDDEN int sink_cancel(order_t *o);
/* algodriver.c */
HIDDEN void algo_link(algo_t *a, driver_t *d);   /* NULL d: unlink */
static inline uint64_t pb_get(const uint8_t *p, size_t n, uint32_t f)   /* a varint field, 0 if absent */
{
    uint64_t v = 0; const uint8_t *d;
    return sp_pb_find(p, p + n, f, &v, &d) ? v : 0;
}
static inline int64_t unzig(uint64_t v) { return (int64_t)(v >> 1) ^ -(int64_t)(v & 1); }
static inline int os_terminal(int st) { return st == OS_COMPLETED || st == OS_CANCELED || st == OS_ERROR || st == OS_REJECTED; }

#endif
