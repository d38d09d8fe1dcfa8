/* Stand-in for libspark: the quickbus (api_create_quickbus, api_client_*, api_server_*).
   One delivery thread per bus runs every callback and every socket write, in queue order, never
   holding the bus lock while it calls out. Any thread may call in (also from inside a callback):
   calls take the lock, change the records and queue work. RPC frames pass through untouched; a
   response is routed by its cb_handle (the call record). Tables keep their rows per (service type,
   service qualifier, stream, stream qualifier); a subscriber gets a reset (event 0, TABLE_CREATED)
   and then the rows as CREATE changes in one TABLE_UPDATED, then each update as published.
   Calls and subscriptions for a service another node serves are carried over link.c. */
#include "spark.h"
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

enum { J_RPC, J_REPLY, J_EVENT, J_SEND, J_FREE_SUB, J_CLOSE };
struct job {
    job_t *next; int kind;
    server_t *server; call_t *call; sub_t *sub; peer_t *peer; client_t *client;
    pb_cb cb; void *extra; int32_t ev; int n; uint8_t *data; size_t len;
};

char *sp_dup(const char *s) { return strdup(s ? s : ""); }
static int same(const char *a, const char *b) { return !strcmp(a, b ? b : ""); }
static uint8_t *dupmem(const void *d, size_t n)
{
    uint8_t *p = malloc(n ? n : 1);
    if (n) memcpy(p, d, n);
    return p;
}

static job_t *job(bus_t *b, int kind)
{
    job_t *j = calloc(1, sizeof *j);
    j->kind = kind;
    if (b->qt) b->qt->next = j; else b->qh = j;
    b->qt = j;
    pthread_cond_signal(&b->cv);
    return j;
}

void sp_queue_send(bus_t *b, peer_t *p, buf_t *m)
{
    uint32_t n = m->n - 4;
    m->p[0] = n; m->p[1] = n >> 8; m->p[2] = n >> 16; m->p[3] = n >> 24;
    job_t *j = job(b, J_SEND);
    j->peer = p; j->data = m->p; j->len = m->n;
}

void sp_close_peer(peer_t *p) { job(p->bus, J_CLOSE)->peer = p; }

static void free_sub(sub_t *s)
{
    free(s->type); free(s->squal); free(s->method); free(s->mqual); free(s);
}

/* the reply to a client's call was delivered: its next waiting call goes out */
static void client_next(client_t *cl)
{
    call_t *c = cl->waiting;
    if (!(cl->busy = c != NULL)) return;
    cl->waiting = c->next; c->next = NULL;
    sp_route_call(cl->bus, c, cl->type, cl->qual, c->frame, c->len);
    free(c->frame); c->frame = NULL;
}

static void *run(void *arg)
{
    bus_t *b = arg;
    pthread_mutex_lock(&b->mu);
    while (!b->stop) {
        job_t *j = b->qh;
        if (!j) { pthread_cond_wait(&b->cv, &b->mu); continue; }
        if (!(b->qh = j->next)) b->qt = NULL;
        b->cur = j;
        pthread_mutex_unlock(&b->mu);
        switch (j->kind) {
        case J_RPC: {
            server_t *s = j->server;
            pthread_mutex_lock(&b->mu);
            while (s->newer) s = s->newer;   /* registered again meanwhile: the newest one answers */
            pthread_mutex_unlock(&b->mu);
            s->cb(j->data, j->len, j->call, s->extra);
            break;
        }
        case J_REPLY:
            if (j->cb) j->cb(j->data, j->len, j->extra);
            pthread_mutex_lock(&b->mu);
            if (j->client) client_next(j->client);
            pthread_mutex_unlock(&b->mu);
            break;
        case J_EVENT:
            if (!j->sub->dead) j->sub->cb(j->ev, j->n ? (change_t *)j->data : NULL, j->n, j->sub->extra);
            break;
        case J_SEND:
            if (!j->peer->dead && sp_write_all(j->peer->fd, j->data, j->len)) shutdown(j->peer->fd, SHUT_RDWR);
            break;
        case J_FREE_SUB: free_sub(j->sub); break;
        case J_CLOSE: close(j->peer->fd); free(j->peer); break;
        }
        pthread_mutex_lock(&b->mu);
        b->cur = NULL;
        pthread_cond_broadcast(&b->cv);   /* an unsubscribe may wait for this job's callback */
        free(j->data); free(j);
    }
    for (job_t *j = b->qh, *next; j; j = next) {   /* stopped: release what the queue still holds */
        next = j->next;
        if (j->kind == J_FREE_SUB) free_sub(j->sub);
        if (j->kind == J_CLOSE) { close(j->peer->fd); free(j->peer); }
        free(j->data); free(j);
    }
    b->qh = b->qt = NULL;
    b->done = 1;
    pthread_mutex_unlock(&b->mu);
    return NULL;
}

/* ---- routing ---- */
static server_t *find_server(bus_t *b, const char *type, const char *qual)
{
    for (server_t *s = b->servers; s; s = s->next)
        if (!s->newer && same(s->type, type) && same(s->qual, qual)) return s;
    return NULL;
}

/* where (type, qual) is served: a local server, else a child that announced it, else the parent */
static peer_t *route(bus_t *b, const char *type, const char *qual, peer_t *exclude, server_t **local)
{
    if ((*local = find_server(b, type, qual))) return NULL;
    for (route_t *r = b->routes; r; r = r->next)
        if (same(r->type, type) && same(r->qual, qual) && r->peer != exclude) return r->peer;
    return b->parent != exclude ? b->parent : NULL;
}

/* ---- calls ---- */
void sp_route_call(bus_t *b, call_t *c, const char *type, const char *qual, const uint8_t *frame, size_t len)
{
    const uint8_t *p = frame + 1, *d; uint32_t f; int wt; uint64_t v;   /* RequestHeader.request_id = 1 */
    if (len > 0 && frame[0] >= 1 && frame[0] <= len)
        while (sp_pb_next(&p, frame + frame[0], &f, &wt, &v, &d) > 0)
            if (f == 1 && wt == 0) c->req_id = (int32_t)v;
    server_t *s;
    peer_t *to = route(b, type, qual, c->from, &s);
    if (!s && !to) { sp_error_reply(c, ERR_NO_SERVER); return; }
    c->next = b->calls; b->calls = c;
    if (s) {
        job_t *j = job(b, J_RPC);
        j->server = s; j->call = c; j->data = dupmem(frame, len); j->len = len;
        return;
    }
    buf_t m = { 0 };
    c->to = to; c->id = ++b->next_id;
    sp_msg_begin(&m, M_CALL); sp_u32(&m, c->id); sp_str(&m, type); sp_str(&m, qual); sp_bytes(&m, frame, len);
    sp_queue_send(b, to, &m);
}

void sp_finish_call(call_t *c, const uint8_t *frame, size_t len)
{
    bus_t *b = c->bus;
    for (call_t **pp = &b->calls; *pp; pp = &(*pp)->next)
        if (*pp == c) { *pp = c->next; break; }
    if (c->from) {
        buf_t m = { 0 };
        sp_msg_begin(&m, M_REPLY); sp_u32(&m, c->from_id); sp_bytes(&m, frame, len);
        sp_queue_send(b, c->from, &m);
    } else if (c->cb) {
        job_t *j = job(b, J_REPLY);
        j->cb = c->cb; j->extra = c->extra; j->client = c->client; j->data = dupmem(frame, len); j->len = len;
    }
    free(c);
}

/* a header-only response: [L][ResponseHeader{request_id = 1, code = 2}] */
void sp_error_reply(call_t *c, int code)
{
    buf_t h = { 0 };
    sp_put(&h, "", 1);
    if (c->req_id) { sp_varint(&h, 1 << 3); sp_varint(&h, (uint64_t)(int64_t)c->req_id); }
    sp_varint(&h, 2 << 3); sp_varint(&h, code);
    h.p[0] = h.n;
    sp_finish_call(c, h.p, h.n);
    free(h.p);
}

/* ---- subscriptions and tables ---- */
static int sub_on(sub_t *s, stream_t *st)
{
    return same(st->type, s->type) && same(st->squal, s->squal) && same(st->method, s->method) && same(st->mqual, s->mqual);
}

void sp_deliver(sub_t *s, int32_t ev, const change_t *ch, int n)
{
    if (s->from) { sp_send_evt(s->from, s->from_id, ev, ch, n); return; }
    size_t size = n * sizeof(change_t);
    for (int i = 0; i < n; i++) size += ch[i].len > 0 ? ch[i].len : 0;
    job_t *j = job(s->bus, J_EVENT);
    j->sub = s; j->ev = ev; j->n = n; j->data = malloc(size ? size : 1);
    change_t *out = (change_t *)j->data;
    uint8_t *at = j->data + n * sizeof(change_t);
    for (int i = 0; i < n; i++) {   /* copies: the caller's buffers live only during its call */
        out[i] = ch[i];
        out[i].buf = at;
        if (ch[i].len > 0) { memcpy(at, ch[i].buf, ch[i].len); at += ch[i].len; }
        else out[i].len = 0;
    }
}

static void snapshot(sub_t *s, stream_t *st)
{
    change_t *ch = calloc(st->nrows + 1, sizeof *ch);
    for (int i = 0; i < st->nrows; i++)
        ch[i] = (change_t){ CH_CREATE, st->rows[i].key, st->rows[i].len, st->rows[i].buf };
    sp_deliver(s, EV_RESET, NULL, 0);
    sp_deliver(s, EV_UPDATED, ch, st->nrows);
    free(ch);
}

void sp_attach(sub_t *s)
{
    bus_t *b = s->bus;
    server_t *srv;
    peer_t *p = route(b, s->type, s->squal, s->from, &srv);
    s->src_peer = NULL;
    if (srv) {
        s->src = SRC_LOCAL;
        stream_t *st = b->streams;
        while (st && !sub_on(s, st)) st = st->next;
        if (st) snapshot(s, st);
        else sp_deliver(s, EV_RESET, NULL, 0);   /* served, no table yet: wakes a waiting client */
    } else if (p) {
        buf_t m = { 0 };
        s->src = SRC_PEER; s->src_peer = p;
        sp_msg_begin(&m, M_SUB); sp_u32(&m, s->id);
        sp_str(&m, s->type); sp_str(&m, s->squal); sp_str(&m, s->method); sp_str(&m, s->mqual);
        sp_queue_send(b, p, &m);
    } else s->src = SRC_NONE;
}

static void detach(sub_t *s)
{
    if (s->src == SRC_PEER && !s->src_peer->dead) {
        buf_t m = { 0 };
        sp_msg_begin(&m, M_UNSUB); sp_u32(&m, s->id);
        sp_queue_send(s->bus, s->src_peer, &m);
    }
    s->src = SRC_NONE; s->src_peer = NULL;
}

void sp_kill_sub(sub_t *s)
{
    if (s->dead) return;
    s->dead = 1;
    for (sub_t **pp = &s->bus->subs; *pp; pp = &(*pp)->next)
        if (*pp == s) { *pp = s->next; break; }
    detach(s);
    job(s->bus, J_FREE_SUB)->sub = s;   /* after every event already queued for it */
}

void sp_reroute(bus_t *b, const char *type, const char *qual)
{
    for (sub_t *s = b->subs; s; s = s->next) {
        if (type && !(same(s->type, type) && same(s->squal, qual))) continue;
        server_t *srv;
        peer_t *p = route(b, s->type, s->squal, s->from, &srv);
        int src = srv ? SRC_LOCAL : p ? SRC_PEER : SRC_NONE;
        if (src != s->src || (src == SRC_PEER && p != s->src_peer)) { detach(s); sp_attach(s); }
    }
}

static void apply(stream_t *st, const change_t *c)
{
    int i = 0;
    while (i < st->nrows && st->rows[i].key != c->key) i++;
    if (c->type == CH_REMOVE) {
        if (i == st->nrows) return;
        free(st->rows[i].buf);
        memmove(&st->rows[i], &st->rows[i + 1], (--st->nrows - i) * sizeof(row_t));
        return;
    }
    if (i == st->nrows) {
        if (st->nrows == st->cap) st->rows = realloc(st->rows, (st->cap = st->cap * 2 + 8) * sizeof(row_t));
        st->nrows++;
    } else free(st->rows[i].buf);
    int len = c->len > 0 ? c->len : 0;
    st->rows[i] = (row_t){ c->key, len, dupmem(c->buf, len) };
}

/* ---- exports ---- */
static bus_t *process_bus;   /* the first bus made from the process's config (cfg NULL) */

EXPORT void *api_create_quickbus(const uint8_t *cfg, int64_t length)
{
    bus_t *b = calloc(1, sizeof *b);
    pthread_mutex_init(&b->mu, NULL);
    pthread_cond_init(&b->cv, NULL);
    b->listen_fd = -1; b->reconnect_secs = 5; b->max_msg = 104857600;
    strcpy(b->parent_host, "127.0.0.1");
    int n = (int)length, from_config = !cfg;
    if (!cfg) cfg = get_buffer("briribex.config.QuickbusNodeCfg", &n);   /* briribex.config.QuickbusNodeCfg */
    const uint8_t *p = cfg, *end = cfg ? cfg + n : NULL, *d; uint32_t f; int wt; uint64_t v;
    while (p && sp_pb_next(&p, end, &f, &wt, &v, &d) > 0) {
        if (f == 1 && wt == 0 && v) b->reconnect_secs = v;
        if (f == 2 && wt == 2 && v && v < sizeof b->parent_host) { memcpy(b->parent_host, d, v); b->parent_host[v] = 0; }
        if (f == 3 && wt == 0) b->parent_port = v;
        if (f == 4 && wt == 0) b->my_port = v;
        if (f == 7 && wt == 0 && v) b->max_msg = v;
    }
    pthread_create(&b->thread, NULL, run, b);
    sp_link_start(b);
    if (from_config) (void)__sync_bool_compare_and_swap(&process_bus, NULL, b);
    return b;
}

/* stops the threads and the links; the record itself stays, so late calls on it are harmless */
EXPORT void api_destroy_quickbus(bus_t *b)
{
    if (!b) return;
    pthread_mutex_lock(&b->mu);
    b->stop = 1;
    pthread_cond_broadcast(&b->cv);
    pthread_mutex_unlock(&b->mu);
    if (!pthread_equal(pthread_self(), b->thread)) pthread_join(b->thread, NULL);
    sp_link_stop(b);
}

EXPORT void *api_client_create(bus_t *b, const char *type, const char *qual)
{
    client_t *c = calloc(1, sizeof *c);
    c->bus = b; c->type = sp_dup(type); c->qual = sp_dup(qual);
    return c;
}

/* responses still due to this client are dropped, never called; a reply being delivered finishes without it */
EXPORT void api_client_destroy(client_t *c)
{
    if (!c) return;
    pthread_mutex_lock(&c->bus->mu);
    if (c->bus->cur && c->bus->cur->client == c) c->bus->cur->client = NULL;
    for (call_t *k = c->bus->calls; k; k = k->next)
        if (k->client == c) { k->client = NULL; k->cb = NULL; }
    for (job_t *j = c->bus->qh; j; j = j->next)
        if (j->kind == J_REPLY && j->client == c) { j->cb = NULL; j->client = NULL; }
    for (call_t *k = c->waiting, *next; k; k = next) { next = k->next; free(k->frame); free(k); }
    pthread_mutex_unlock(&c->bus->mu);
    free(c->type); free(c->qual); free(c);
}

EXPORT uint8_t api_client_is_on_qb_thread(client_t *c)
{
    return c && pthread_equal(pthread_self(), c->bus->thread);
}

EXPORT void api_client_send(client_t *cl, const uint8_t *buf, int len, pb_cb cb, void *extra)
{
    bus_t *b = cl->bus;
    call_t *c = calloc(1, sizeof *c);
    c->bus = b; c->client = cl; c->cb = cb; c->extra = extra;
    pthread_mutex_lock(&b->mu);
    if (cl->busy) {   /* after the reply to the call before it, so a reply's effects come first */
        c->frame = dupmem(buf, len > 0 ? len : 0); c->len = len > 0 ? len : 0;
        call_t **pp = &cl->waiting;
        while (*pp) pp = &(*pp)->next;
        *pp = c;
    } else {
        cl->busy = 1;
        sp_route_call(b, c, cl->type, cl->qual, buf, len > 0 ? len : 0);
    }
    pthread_mutex_unlock(&b->mu);
}

EXPORT void *api_client_subscribe(client_t *cl, const char *method, const char *qual, sub_cb cb, void *extra)
{
    bus_t *b = cl->bus;
    sub_t *s = calloc(1, sizeof *s);
    s->bus = b; s->cb = cb; s->extra = extra;
    s->type = sp_dup(cl->type); s->squal = sp_dup(cl->qual); s->method = sp_dup(method); s->mqual = sp_dup(qual);
    pthread_mutex_lock(&b->mu);
    s->id = ++b->next_id;
    s->next = b->subs; b->subs = s;
    sp_attach(s);
    pthread_mutex_unlock(&b->mu);
    return s;
}

EXPORT void api_client_unsubscribe(client_t *cl, sub_t *s)
{
    if (!s) return;
    bus_t *b = s->bus;
    pthread_mutex_lock(&b->mu);
    sp_kill_sub(s);
    /* once this returns the callback is not called: its caller may let it go */
    while (!pthread_equal(pthread_self(), b->thread) && !b->stop && b->cur && b->cur->kind == J_EVENT && b->cur->sub == s)
        pthread_cond_wait(&b->cv, &b->mu);
    pthread_mutex_unlock(&b->mu);
}

EXPORT void api_client_log_error(const char *msg) { sp_log(L_ERROR, "%s", msg ? msg : ""); }

/* a server registered again under the same type and qualifier replaces the earlier one; one made on no bus (a context
   without a quickbus of its own, such as the gateway's WSServiceContext) joins the process's bus, made now if none */
EXPORT void *api_server_create(bus_t *b, const char *type, const char *qual, rpc_cb cb, void *extra)
{
    if (!b && !(b = process_bus)) { api_create_quickbus(NULL, 0); b = process_bus; }
    server_t *s = calloc(1, sizeof *s);
    s->bus = b; s->type = sp_dup(type); s->qual = sp_dup(qual); s->cb = cb; s->extra = extra;
    pthread_mutex_lock(&b->mu);
    server_t *old = find_server(b, s->type, s->qual);
    if (old) old->newer = s;
    s->next = b->servers; b->servers = s;
    if (!old) sp_announce(b, s->type, s->qual);
    sp_reroute(b, s->type, s->qual);
    pthread_mutex_unlock(&b->mu);
    return s;
}

EXPORT void api_server_call_callback(void **cb_handle, const uint8_t *buf, int len)
{
    call_t *c = cb_handle ? *cb_handle : NULL;
    if (!c) return;
    bus_t *b = c->bus;
    pthread_mutex_lock(&b->mu);
    sp_finish_call(c, buf, len > 0 ? len : 0);
    pthread_mutex_unlock(&b->mu);
}

/* a table of a stream that belonged to a replaced server passes to the new one with its rows, so open
   subscriptions go on across the switch (009 ApiTests: the next update removes the old server's row) */
EXPORT void *api_server_create_table(server_t *srv, const char *method, const char *qual)
{
    bus_t *b = srv->bus;
    table_t *t = calloc(1, sizeof *t);
    pthread_mutex_lock(&b->mu);
    stream_t *st = b->streams;
    while (st && !(same(st->type, srv->type) && same(st->squal, srv->qual) && same(st->method, method) && same(st->mqual, qual)))
        st = st->next;
    if (!st) {
        st = calloc(1, sizeof *st);
        st->type = sp_dup(srv->type); st->squal = sp_dup(srv->qual); st->method = sp_dup(method); st->mqual = sp_dup(qual);
        st->next = b->streams; b->streams = st;
    }
    if (!srv->newer && st->owner != srv) {
        int taken_over = st->owner != NULL;
        st->owner = srv;
        if (!taken_over)
            for (sub_t *s = b->subs; s; s = s->next)
                if (s->src == SRC_LOCAL && sub_on(s, st)) snapshot(s, st);
    }
    t->st = st; t->server = srv;
    pthread_mutex_unlock(&b->mu);
    return t;
}

EXPORT void api_server_update_table(table_t *t, const change_t *ch, int64_t n)
{
    if (!t || n <= 0) return;
    bus_t *b = t->server->bus;
    pthread_mutex_lock(&b->mu);
    stream_t *st = t->st;
    if (st->owner == t->server) {   /* a replaced server's tables publish nothing */
        for (int64_t i = 0; i < n; i++) apply(st, &ch[i]);
        for (sub_t *s = b->subs; s; s = s->next)
            if (s->src == SRC_LOCAL && sub_on(s, st)) sp_deliver(s, EV_UPDATED, ch, (int)n);
    }
    pthread_mutex_unlock(&b->mu);
}

EXPORT void api_server_destroy_table(table_t *t) { free(t); }
