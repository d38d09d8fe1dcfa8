/* Stand-in for libspark's replay/simulation exports: the algo driver of 005 Native.cs
   (create/destroy_algo_driver, register_algo, launch_algo, update_price, update_size, cancel,
   algo_driver_state). The algo engine (the JSON in OrderDefinition.algo: Limit, Peg, Lean, Cover) is
   not rebuilt: the driver works its order as one plain limit order at the launched side/price/size
   through the order sink of the replay driver it was created with; updates modify that order, cancel
   cancels it, and the state is the order's status as last reported to the client
   (briribex.api.orderman.OrderStatus: 0 before launch, 6 pending, 1 working, 2 filled, 3 cancelled,
   7 rejected). The order's OrderRecord.def is the given OrderDefinition, key the launch order_key. */
#include "replay.h"
#include <math.h>
#include <stdio.h>
#include <stdlib.h>

void algo_link(algo_t *a, driver_t *d)
{
    if (a->drv) {
        algo_t **pp = &a->drv->algos;
        while (*pp && *pp != a) pp = &(*pp)->next;
        if (*pp) *pp = a->next;
    }
    a->drv = d;
    if (d) { a->next = d->algos; d->algos = a; }
}

EXPORT algo_t *create_algo_driver(const uint8_t *sec, int32_t seclen, const uint8_t *def, int32_t deflen, driver_t *replay)
{
    algo_t *a = calloc(1, sizeof *a);
    char desc[256]; uint32_t id;
    sec_info(sec, seclen, &id, desc, sizeof desc);
    a->sec = (uint32_t)pb_get(def, deflen, 1);   /* OrderDefinition.security_key, else Security.id */
    if (!a->sec) a->sec = id;
    a->desc = sp_dup(desc);
    sp_put(&a->def, def, deflen);
    pthread_mutex_lock(&rp_mu);
    algo_link(a, replay);
    if (replay) sink_security(replay->sink, a->sec, desc);
    pthread_mutex_unlock(&rp_mu);
    return a;
}

/* the driver is linked to its replay driver when created; this (re)links it to the given one */
EXPORT void register_algo(driver_t *replay, algo_t *a)
{
    pthread_mutex_lock(&rp_mu);
    if (a && replay && a->drv != replay) algo_link(a, replay);
    pthread_mutex_unlock(&rp_mu);
}

EXPORT void destroy_algo_driver(algo_t *a)
{
    if (!a) return;
    pthread_mutex_lock(&rp_mu);
    algo_link(a, NULL);
    if (a->o) a->o->algo = NULL;
    pthread_mutex_unlock(&rp_mu);
    free(a->desc); free(a->def.p); free(a);
}

EXPORT int32_t launch_algo(algo_t *a, uint32_t order_key, int32_t side, double price, int64_t size)
{
    char id[16];
    int ok = 0;
    pthread_mutex_lock(&rp_mu);
    if (a && !a->o && a->drv && a->drv->sink && (side == SIDE_BUY || side == SIDE_SELL) && size > 0) {
        snprintf(id, sizeof id, "%u", order_key);
        sink_new(a->drv->sink, order_key, a->sec, id, a->desc, side, price, size, 0, 0, a->def.p, a->def.n, a);
        ok = 1;
    }
    pthread_mutex_unlock(&rp_mu);
    return ok;
}

EXPORT int32_t update_price(algo_t *a, double price)
{
    pthread_mutex_lock(&rp_mu);
    int ok = a && sink_modify(a->o, price, 0);
    pthread_mutex_unlock(&rp_mu);
    return ok;
}

EXPORT int32_t update_size(algo_t *a, int64_t size)
{
    pthread_mutex_lock(&rp_mu);
    int ok = a && size > 0 && sink_modify(a->o, NAN, size);
    pthread_mutex_unlock(&rp_mu);
    return ok;
}

EXPORT int32_t cancel(algo_t *a)
{
    pthread_mutex_lock(&rp_mu);
    int ok = a && sink_cancel(a->o);
    pthread_mutex_unlock(&rp_mu);
    return ok;
}

EXPORT int32_t algo_driver_state(algo_t *a)
{
    pthread_mutex_lock(&rp_mu);
    int st = a && a->o ? a->o->status : OS_INACTIVE;
    pthread_mutex_unlock(&rp_mu);
    return st;
}
