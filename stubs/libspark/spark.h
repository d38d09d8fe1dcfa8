/* Stand-in for the native core library libspark, which is not part of the project.
   Shared declarations of the stand-in: byte buffers, protobuf wire helpers, the config store,
   logging, and the bus (quickbus) records used by bus.c and link.c. */
#ifndef SPARK_H
#define SPARK_H
#include <stdint.h>
#include <stddef.h>
#include <pthread.h>

#define EXPORT __attribute__((visibility("default")))
#define HIDDEN __attribute__((visibility("hidden")))

/* growable byte buffer */
typedef struct { uint8_t *p; size_t n, cap; } buf_t;
HIDDEN void sp_put(buf_t *b, const void *d, size_t n);
HIDDEN void sp_varint(buf_t *b, uint64_t v);
HIDDEN void sp_u32(buf_t *b, uint32_t v);
HIDDEN void sp_str(buf_t *b, const char *s);                 /* u32 length + bytes */
HIDDEN void sp_bytes(buf_t *b, const void *d, uint32_t n);   /* u32 length + bytes */
/* one protobuf field from [*p, end): returns 0 at the end, -1 on bad data; wt 0: *v holds the value,
   wt 2: *d and *v hold the bytes and their length, wt 1/5: *v holds the raw bits */
HIDDEN int sp_pb_next(const uint8_t **p, const uint8_t *end, uint32_t *field, int *wt, uint64_t *v, const uint8_t **d);
/* the last occurrence of `field` in [p, end) as sp_pb_next gives it (1 found, 0 not) */
HIDDEN int sp_pb_find(const uint8_t *p, const uint8_t *end, uint32_t field, uint64_t *v, const uint8_t **d);
/* one protobuf field: varint (wt 0), double (wt 1), bytes/string/sub-message (wt 2) */
HIDDEN void sp_pb_uint(buf_t *b, uint32_t field, uint64_t v);
HIDDEN void sp_pb_double(buf_t *b, uint32_t field, double v);
HIDDEN void sp_pb_bytes(buf_t *b, uint32_t field, const void *d, size_t n);
HIDDEN void sp_pb_string(buf_t *b, uint32_t field, const char *s);

/* config (config.c): protobuf bytes of a section (NULL and *len 0 when none) */
HIDDEN const uint8_t *sp_config_section(const char *key, int *len);   /* config lock held */
const uint8_t *get_buffer(const char *key, int *len);                 /* the export: locks, loads */

/* logging (libspark.c) */
enum { L_DIAG = 1, L_INFO = 2, L_WARN = 3, L_ERROR = 4, L_FATAL = 5 };
HIDDEN void sp_log(int level, const char *fmt, ...) __attribute__((format(printf, 2, 3)));
HIDDEN void sp_log_open(const char *data_path);   /* log to <data_path>/logging/log; NULL: stderr */

/* ---- the bus ---- */
typedef struct { int32_t type, key, len; const uint8_t *buf; } change_t;   /* Change / StreamUpdate */
enum { CH_REMOVE = 0, CH_REPLACE = 1, CH_CREATE = 2 };
enum { EV_RESET = 0 /* TABLE_CREATED, sent as the reset */, EV_UPDATED = 1 };
enum { ERR_NO_SERVER = 1, ERR_SERVER_DISCONNECT = 2 };

typedef void (*pb_cb)(const uint8_t *buf, uint64_t len, void *extra);
typedef void (*rpc_cb)(const uint8_t *buf, int64_t len, void *cb_handle, void *extra);
typedef void (*sub_cb)(int32_t event, const change_t *changes, int32_t count, void *extra);

typedef struct bus bus_t;
typedef struct peer { struct peer *next; bus_t *bus; int fd, dead, is_parent; } peer_t;
typedef struct server { struct server *next, *newer; bus_t *bus; char *type, *qual; rpc_cb cb; void *extra; } server_t;
/* a client's calls go out one at a time, in order: the next waits in `waiting` until the reply to the last is delivered */
typedef struct client { bus_t *bus; char *type, *qual; int busy; struct call *waiting; } client_t;
/* one RPC in flight: answered to cb (local caller) or to `from` (a peer), forwarded to `to` */
typedef struct call { struct call *next; bus_t *bus; uint32_t id, from_id; int32_t req_id;
                      client_t *client; pb_cb cb; void *extra; peer_t *from, *to; uint8_t *frame; size_t len; } call_t;
enum { SRC_NONE, SRC_LOCAL, SRC_PEER };
/* one subscription: its sink is cb (local) or `from` (a peer); its source a local stream or src_peer */
typedef struct sub { struct sub *next; bus_t *bus; uint32_t id, from_id; char *type, *squal, *method, *mqual;
                     sub_cb cb; void *extra; peer_t *from; int src, dead; peer_t *src_peer; } sub_t;
typedef struct { int32_t key, len; uint8_t *buf; } row_t;
typedef struct stream { struct stream *next; char *type, *squal, *method, *mqual; server_t *owner;
                        row_t *rows; int nrows, cap; } stream_t;
typedef struct { stream_t *st; server_t *server; } table_t;
typedef struct route { struct route *next; char *type, *qual; peer_t *peer; } route_t;   /* served by a child */
typedef struct job job_t;

struct bus {
    pthread_mutex_t mu; pthread_cond_t cv; pthread_t thread; int stop, done;
    job_t *qh, *qt, *cur;   /* cur: the job the delivery thread runs now */
    server_t *servers; sub_t *subs; stream_t *streams; call_t *calls; route_t *routes; peer_t *peers, *parent;
    uint32_t next_id;
    int listen_fd, my_port, parent_port, reconnect_secs, parent_tried; uint32_t max_msg; char parent_host[256];
};

/* bus.c, all called with bus->mu held */
HIDDEN void sp_queue_send(bus_t *b, peer_t *p, buf_t *msg);          /* takes msg->p */
HIDDEN void sp_route_call(bus_t *b, call_t *c, const char *type, const char *qual, const uint8_t *frame, size_t len);
HIDDEN void sp_finish_call(call_t *c, const uint8_t *frame, size_t len);
HIDDEN void sp_error_reply(call_t *c, int code);
HIDDEN void sp_deliver(sub_t *s, int32_t ev, const change_t *ch, int n);
HIDDEN void sp_attach(sub_t *s);
HIDDEN void sp_kill_sub(sub_t *s);
HIDDEN void sp_reroute(bus_t *b, const char *type, const char *qual); /* NULL type: every subscription */
HIDDEN void sp_close_peer(peer_t *p);                                 /* close the socket after queued jobs */
HIDDEN char *sp_dup(const char *s);                                   /* NULL gives "" */

/* link.c */
enum { M_ANNOUNCE = 1, M_CALL, M_REPLY, M_SUB, M_UNSUB, M_EVT };
HIDDEN void sp_link_start(bus_t *b);
HIDDEN void sp_link_stop(bus_t *b);
HIDDEN void sp_msg_begin(buf_t *m, int type);
HIDDEN void sp_announce(bus_t *b, const char *type, const char *qual);  /* to the parent, if any */
HIDDEN void sp_send_evt(peer_t *p, uint32_t id, int32_t ev, const change_t *ch, int n);
HIDDEN int sp_write_all(int fd, const uint8_t *d, size_t n);

#endif
