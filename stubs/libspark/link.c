/* Stand-in for libspark: the links between quickbus nodes over loopback TCP, as
   briribex.config.QuickbusNodeCfg says (my_port: listen on 127.0.0.1; parent_host/parent_port:
   connect, retried every reconnect_period_secs). A star: children connect to the parent and announce
   their services to it; a node sends a call or subscription it cannot serve locally to the child that
   announced the service, else to its parent, else answers NO_SERVER (or keeps the subscription until
   a route appears). Messages: [u32 length][u8 type][fields], integers u32 little-endian, strings and
   byte blocks as u32 length + bytes:
     ANNOUNCE type qual | CALL id type qual frame | REPLY id frame | SUB id type squal stream squal
     UNSUB id | EVT id event count {change_type key bytes}*
   Ids are the sender's: a REPLY carries the id of its CALL, an EVT the id of its SUB. */
#include "spark.h"
#include <arpa/inet.h>
#include <errno.h>
#include <netdb.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

void sp_msg_begin(buf_t *m, int type)
{
    uint8_t t = type;
    m->n = 0;
    sp_u32(m, 0);   /* the length, set by sp_queue_send */
    sp_put(m, &t, 1);
}

void sp_announce(bus_t *b, const char *type, const char *qual)
{
    if (!b->parent) return;
    buf_t m = { 0 };
    sp_msg_begin(&m, M_ANNOUNCE); sp_str(&m, type); sp_str(&m, qual);
    sp_queue_send(b, b->parent, &m);
}

void sp_send_evt(peer_t *p, uint32_t id, int32_t ev, const change_t *ch, int n)
{
    buf_t m = { 0 };
    sp_msg_begin(&m, M_EVT); sp_u32(&m, id); sp_u32(&m, ev); sp_u32(&m, n);
    for (int i = 0; i < n; i++) {
        sp_u32(&m, ch[i].type); sp_u32(&m, ch[i].key);
        sp_bytes(&m, ch[i].buf, ch[i].len > 0 ? ch[i].len : 0);
    }
    sp_queue_send(p->bus, p, &m);
}

int sp_write_all(int fd, const uint8_t *d, size_t n)
{
    while (n) {
        ssize_t r = send(fd, d, n, MSG_NOSIGNAL);
        if (r < 0 && errno == EINTR) continue;
        if (r <= 0) return -1;
        d += r; n -= r;
    }
    return 0;
}

static int read_all(int fd, void *d, size_t n)
{
    while (n) {
        ssize_t r = recv(fd, d, n, 0);
        if (r < 0 && errno == EINTR) continue;
        if (r <= 0) return -1;
        d = (char *)d + r; n -= r;
    }
    return 0;
}

/* ---- reading a message ---- */
typedef struct { const uint8_t *p, *e; int bad; } rd_t;
static uint32_t get_u32(rd_t *r)
{
    if (r->e - r->p < 4) { r->bad = 1; return 0; }
    uint32_t v = r->p[0] | r->p[1] << 8 | r->p[2] << 16 | (uint32_t)r->p[3] << 24;
    r->p += 4;
    return v;
}
static const uint8_t *get_bytes(rd_t *r, uint32_t *n)
{
    *n = get_u32(r);
    if (r->bad || *n > (uint32_t)(r->e - r->p)) { r->bad = 1; *n = 0; return (const uint8_t *)""; }
    r->p += *n;
    return r->p - *n;
}
static char *get_str(rd_t *r)
{
    uint32_t n;
    const uint8_t *d = get_bytes(r, &n);
    return strndup((const char *)d, n);
}

/* one message from peer p, bus lock held */
static void handle(peer_t *p, const uint8_t *d, uint32_t n)
{
    bus_t *b = p->bus;
    rd_t r = { d + 1, d + n, 0 };
    uint32_t id = get_u32(&r), len;
    switch (d[0]) {
    case M_ANNOUNCE: {
        r.p = d + 1;
        char *type = get_str(&r), *qual = get_str(&r);
        route_t *rt = b->routes;
        while (rt && !(!strcmp(rt->type, type) && !strcmp(rt->qual, qual))) rt = rt->next;
        if (!rt) {
            rt = calloc(1, sizeof *rt);
            rt->type = strdup(type); rt->qual = strdup(qual);
            rt->next = b->routes; b->routes = rt;
        }
        rt->peer = p;
        if (b->parent != p) sp_announce(b, type, qual);
        sp_reroute(b, type, qual);
        free(type); free(qual);
        break;
    }
    case M_CALL: {
        char *type = get_str(&r), *qual = get_str(&r);
        const uint8_t *frame = get_bytes(&r, &len);
        if (!r.bad) {
            call_t *c = calloc(1, sizeof *c);
            c->bus = b; c->from = p; c->from_id = id;
            sp_route_call(b, c, type, qual, frame, len);
        }
        free(type); free(qual);
        break;
    }
    case M_REPLY: {
        const uint8_t *frame = get_bytes(&r, &len);
        for (call_t *c = b->calls; c && !r.bad; c = c->next)
            if (c->to == p && c->id == id) { sp_finish_call(c, frame, len); break; }
        break;
    }
    case M_SUB: {
        sub_t *s = calloc(1, sizeof *s);
        s->bus = b; s->from = p; s->from_id = id;
        s->type = get_str(&r); s->squal = get_str(&r); s->method = get_str(&r); s->mqual = get_str(&r);
        s->id = ++b->next_id;
        s->next = b->subs; b->subs = s;
        sp_attach(s);
        break;
    }
    case M_UNSUB:
        for (sub_t *s = b->subs; s; s = s->next)
            if (s->from == p && s->from_id == id) { sp_kill_sub(s); break; }
        break;
    case M_EVT: {
        int32_t ev = get_u32(&r);
        uint32_t cnt = get_u32(&r);
        sub_t *s = b->subs;
        while (s && !(s->id == id && s->src == SRC_PEER && s->src_peer == p)) s = s->next;
        if (!s || r.bad || cnt > n / 12) break;
        change_t *ch = calloc(cnt + 1, sizeof *ch);
        for (uint32_t i = 0; i < cnt; i++) {
            ch[i].type = get_u32(&r); ch[i].key = get_u32(&r);
            ch[i].buf = get_bytes(&r, &len); ch[i].len = len;
        }
        if (!r.bad) sp_deliver(s, ev, ch, cnt);
        free(ch);
        break;
    }
    }
}

/* the link is gone: drop what came through it, re-route what went to it; bus lock held */
static void peer_dead(peer_t *p)
{
    bus_t *b = p->bus;
    p->dead = 1;
    shutdown(p->fd, SHUT_RDWR);
    if (b->parent == p) b->parent = NULL;
    for (peer_t **pp = &b->peers; *pp; pp = &(*pp)->next)
        if (*pp == p) { *pp = p->next; break; }
    for (route_t **rr = &b->routes; *rr;) {
        route_t *r = *rr;
        if (r->peer != p) { rr = &r->next; continue; }
        *rr = r->next;
        free(r->type); free(r->qual); free(r);
    }
    for (call_t *c = b->calls, *next; c; c = next) {
        next = c->next;
        if (c->from == p) { c->from = NULL; c->cb = NULL; }
        if (c->to == p) { sp_error_reply(c, ERR_SERVER_DISCONNECT); next = b->calls; }
    }
    for (sub_t *s = b->subs, *next; s; s = next) {
        next = s->next;
        if (s->from == p) { sp_kill_sub(s); next = b->subs; }
        else if (s->src == SRC_PEER && s->src_peer == p) {
            s->src = SRC_NONE; s->src_peer = NULL;
            sp_deliver(s, EV_RESET, NULL, 0);   /* the rows are gone with their server */
        }
    }
    sp_reroute(b, NULL, NULL);
    if (b->done) { close(p->fd); free(p); }   /* the delivery thread has ended */
    else sp_close_peer(p);
}

static void read_loop(peer_t *p)
{
    bus_t *b = p->bus;
    for (;;) {
        uint8_t h[4];
        if (read_all(p->fd, h, 4)) break;
        uint32_t n = h[0] | h[1] << 8 | h[2] << 16 | (uint32_t)h[3] << 24;
        if (n < 1 || n > b->max_msg) { sp_log(L_ERROR, "quickbus: bad message length %u from a link", n); break; }
        uint8_t *d = malloc(n);
        if (read_all(p->fd, d, n)) { free(d); break; }
        pthread_mutex_lock(&b->mu);
        if (!b->stop) handle(p, d, n);
        pthread_mutex_unlock(&b->mu);
        free(d);
    }
    pthread_mutex_lock(&b->mu);
    peer_dead(p);
    pthread_mutex_unlock(&b->mu);
}

static peer_t *add_peer(bus_t *b, int fd)
{
    int one = 1;
    setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
    peer_t *p = calloc(1, sizeof *p);
    p->bus = b; p->fd = fd;
    p->next = b->peers; b->peers = p;
    return p;
}

static void *reader_main(void *arg) { read_loop(arg); return NULL; }

static void *listen_main(void *arg)
{
    bus_t *b = arg;
    for (;;) {
        int fd = accept(b->listen_fd, NULL, NULL);
        pthread_mutex_lock(&b->mu);
        int stop = b->stop;
        peer_t *p = fd >= 0 && !stop ? add_peer(b, fd) : NULL;
        pthread_mutex_unlock(&b->mu);
        if (stop) { if (fd >= 0) close(fd); break; }
        if (!p) { usleep(100000); continue; }
        pthread_t t;
        pthread_create(&t, NULL, reader_main, p);
        pthread_detach(t);
    }
    close(b->listen_fd);
    return NULL;
}

static void *parent_main(void *arg)
{
    bus_t *b = arg;
    char port[16];
    snprintf(port, sizeof port, "%d", b->parent_port);
    while (!b->stop) {
        struct addrinfo hints = { .ai_family = AF_INET, .ai_socktype = SOCK_STREAM }, *ai = NULL;
        int fd = -1;
        if (!getaddrinfo(b->parent_host, port, &hints, &ai)) {
            fd = socket(AF_INET, SOCK_STREAM, 0);
            if (fd >= 0 && connect(fd, ai->ai_addr, ai->ai_addrlen)) { close(fd); fd = -1; }
            freeaddrinfo(ai);
        }
        if (fd >= 0) {
            pthread_mutex_lock(&b->mu);
            peer_t *p = b->stop ? NULL : add_peer(b, fd);
            if (p) {
                b->parent = p; p->is_parent = 1;
                for (server_t *s = b->servers; s; s = s->next)
                    if (!s->newer) sp_announce(b, s->type, s->qual);
                for (route_t *r = b->routes; r; r = r->next) sp_announce(b, r->type, r->qual);
                sp_reroute(b, NULL, NULL);
            }
            b->parent_tried = 1;
            pthread_mutex_unlock(&b->mu);
            if (!p) { close(fd); break; }
            sp_log(L_INFO, "quickbus: linked to the parent %s:%d", b->parent_host, b->parent_port);
            read_loop(p);
            if (!b->stop) sp_log(L_WARN, "quickbus: lost the parent %s:%d", b->parent_host, b->parent_port);
        }
        b->parent_tried = 1;
        for (int i = 0; i < b->reconnect_secs * 10 && !b->stop; i++) usleep(100000);
    }
    return NULL;
}

void sp_link_start(bus_t *b)
{
    pthread_t t;
    if (b->my_port) {
        struct sockaddr_in a = { .sin_family = AF_INET, .sin_port = htons(b->my_port), .sin_addr.s_addr = htonl(INADDR_LOOPBACK) };
        int fd = socket(AF_INET, SOCK_STREAM, 0), one = 1;
        setsockopt(fd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
        if (fd < 0 || bind(fd, (struct sockaddr *)&a, sizeof a) || listen(fd, 16)) {
            sp_log(L_ERROR, "quickbus: cannot listen on 127.0.0.1:%d: %s", b->my_port, strerror(errno));
            if (fd >= 0) close(fd);
        } else {
            b->listen_fd = fd;
            pthread_create(&t, NULL, listen_main, b);
            pthread_detach(t);
        }
    }
    if (b->parent_port) {
        pthread_create(&t, NULL, parent_main, b);
        pthread_detach(t);
        /* the first calls of a program must not get NO_SERVER only because its link is still coming up */
        for (int i = 0; i < 50 && !b->parent_tried; i++) usleep(20000);
    }
}

/* b->stop is set: wake the threads blocked in accept and recv, they end themselves */
void sp_link_stop(bus_t *b)
{
    pthread_mutex_lock(&b->mu);
    if (b->listen_fd >= 0) shutdown(b->listen_fd, SHUT_RDWR);
    for (peer_t *p = b->peers; p; p = p->next) shutdown(p->fd, SHUT_RDWR);
    pthread_mutex_unlock(&b->mu);
}
