/* Stand-in for libspark's "cpp" ApiTestService (apitest_* exports, used by 009 pelvario/api/Test/ApiTests.cs):
   a plain service host on its own quickbus (no links). ApiTestService "cpp" starts and stops a native
   HelloService and ShoutService on that bus, which answer as 009's HelloServiceServer and ShoutServiceServer do:
   say_hello gives "Hello <name>" and appends it to the greetings table under the next id; yell_hello asks
   ShoutService.upper for "Hello <name>", publishes the answer under the next id and removes the previous id;
   upper gives the text in capitals. Table row keys are numbered per table in first-seen order, as the
   generated C# publishers number them. A stopped service stays registered (the bus has no unregister) and
   answers SERVER_DISCONNECT. Frames: [header length][header][body]; RequestHeader request_id 1, method 2;
   ResponseHeader request_id 1, code 2 (008 proto lib/api/Apicore.proto); messages: lib/api/services/
   HelloService.proto (HelloRequest name 1, HelloResponse message 1, HelloLog myid 1 message 2, ShoutRequest
   msg 1, ShoutResponse MSG 1), ApiUnitTestService.proto (method numbers in service order), StreamAccessResponse
   authorized 1. */
#include "spark.h"
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *api_create_quickbus(const uint8_t *cfg, int64_t length);
void api_destroy_quickbus(bus_t *b);
void *api_client_create(bus_t *b, const char *type, const char *qual);
void api_client_send(client_t *cl, const uint8_t *buf, int len, pb_cb cb, void *extra);
void *api_server_create(bus_t *b, const char *type, const char *qual, rpc_cb cb, void *extra);
void api_server_call_callback(void **cb_handle, const uint8_t *buf, int len);
void *api_server_create_table(server_t *srv, const char *method, const char *qual);
void api_server_update_table(table_t *t, const change_t *ch, int64_t n);

enum { CODE_MISSING_METHOD = 3 };

typedef struct svc {   /* a native HelloService or ShoutService */
    struct svc *next; int running;
    table_t *table; client_t *shout; int id, request_id;   /* hello only */
    char **keys; int nkeys;
} svc_t;
typedef struct { bus_t *bus; svc_t *hello, *shout, *all; } apitest_t;
typedef struct { svc_t *h; void *call; int32_t req_id; char *name; } yell_t;

static int parse_frame(const uint8_t *buf, int64_t len, int32_t *req_id, int32_t *method, const uint8_t **body, const uint8_t **end)
{
    if (!buf || len < 1 || buf[0] < 1 || buf[0] > len) return 0;
    const uint8_t *p = buf + 1, *d; uint32_t f; int wt; uint64_t v;
    *req_id = *method = 0;
    while (sp_pb_next(&p, buf + buf[0], &f, &wt, &v, &d) > 0) {
        if (f == 1 && wt == 0) *req_id = (int32_t)v;
        if (f == 2 && wt == 0) *method = (int32_t)v;
    }
    *body = buf + buf[0]; *end = buf + len;
    return 1;
}

/* the string field `field` of a message, as a new C string ("" when absent) */
static char *get_str(const uint8_t *p, const uint8_t *end, uint32_t field)
{
    uint64_t n = 0; const uint8_t *d = NULL;
    if (!sp_pb_find(p, end, field, &n, &d) || !d) n = 0;
    char *s = malloc(n + 1);
    if (n) memcpy(s, d, n);
    s[n] = 0;
    return s;
}

static void reply(void *call, int32_t req_id, int code, const uint8_t *body, size_t n)
{
    buf_t r = { 0 };
    sp_put(&r, "", 1);
    if (req_id) sp_pb_uint(&r, 1, (uint64_t)(int64_t)req_id);
    if (code) sp_pb_uint(&r, 2, code);
    r.p[0] = r.n;
    if (n) sp_put(&r, body, n);
    api_server_call_callback(&call, r.p, r.n);
    free(r.p);
}

static void reply_str(void *call, int32_t req_id, uint32_t field, const char *s)
{
    buf_t b = { 0 };
    sp_pb_string(&b, field, s);
    reply(call, req_id, 0, b.p, b.n);
    free(b.p);
}

/* ---- HelloService ---- */
static int32_t row_key(svc_t *h, const char *k)
{
    for (int i = 0; i < h->nkeys; i++)
        if (!strcmp(h->keys[i], k)) return i + 1;
    h->keys = realloc(h->keys, (h->nkeys + 1) * sizeof *h->keys);
    h->keys[h->nkeys++] = sp_dup(k);
    return h->nkeys;
}

/* the row (id, message) added; the row `removed` taken out unless it is negative */
static void publish(svc_t *h, int id, const char *message, int removed)
{
    char ka[16], kr[16];
    buf_t row = { 0 };
    change_t ch[2];
    int n = 0;
    snprintf(ka, sizeof ka, "%d", id);
    snprintf(kr, sizeof kr, "%d", removed);
    sp_pb_string(&row, 1, ka); sp_pb_string(&row, 2, message);
    ch[n++] = (change_t){ CH_CREATE, row_key(h, ka), (int32_t)row.n, row.p };
    if (removed >= 0 && removed != id) ch[n++] = (change_t){ CH_REMOVE, row_key(h, kr), 0, NULL };
    api_server_update_table(h->table, ch, n);
    free(row.p);
}

static void yelled(const uint8_t *buf, uint64_t len, void *extra)
{
    yell_t *y = extra;
    int32_t id, code = 0; const uint8_t *body, *end;
    char *text = NULL, msg[600];
    if (parse_frame(buf, (int64_t)len, &id, &code, &body, &end)) {   /* ResponseHeader: code is field 2 */
        text = get_str(body, end, 1);
        if (code == 0) {
            y->h->id++;
            publish(y->h, y->h->id, text, y->h->id - 1);
        }
    }
    if (!text || code) snprintf(msg, sizeof msg, "Sorry %s. We cannot yell at you right now.", y->name);
    reply_str(y->call, y->req_id, 1, text && !code ? text : msg);
    free(text); free(y->name); free(y);
}

static void hello_rpc(const uint8_t *buf, int64_t len, void *call, void *extra)
{
    svc_t *h = extra;
    int32_t id, m; const uint8_t *body, *end;
    if (!parse_frame(buf, len, &id, &m, &body, &end)) return;
    if (!h->running) { reply(call, id, ERR_SERVER_DISCONNECT, NULL, 0); return; }
    if (m == -1) { reply(call, id, 0, body, end - body); return; }   /* SYS_PING echoes */
    if (m == 1) { uint8_t yes[] = { 1 << 3, 1 }; reply(call, id, 0, yes, 2); return; }   /* greetings: authorized */
    if (m != 0 && m != 2) { reply(call, id, CODE_MISSING_METHOD, NULL, 0); return; }
    char *name = get_str(body, end, 1), *text = malloc(strlen(name) + 7);
    sprintf(text, "Hello %s", name);
    if (m == 0) {   /* say_hello */
        h->id++;
        publish(h, h->id, text, -1);
        reply_str(call, id, 1, text);
        free(name);
    } else {   /* yell_hello: ShoutService.upper first */
        yell_t *y = calloc(1, sizeof *y);
        buf_t req = { 0 };
        y->h = h; y->call = call; y->req_id = id; y->name = name;
        sp_put(&req, "", 1);
        sp_pb_uint(&req, 1, ++h->request_id);
        req.p[0] = req.n;
        sp_pb_string(&req, 1, text);
        api_client_send(h->shout, req.p, req.n, yelled, y);
        free(req.p);
    }
    free(text);
}

/* ---- ShoutService ---- */
static void shout_rpc(const uint8_t *buf, int64_t len, void *call, void *extra)
{
    svc_t *s = extra;
    int32_t id, m; const uint8_t *body, *end;
    if (!parse_frame(buf, len, &id, &m, &body, &end)) return;
    if (!s->running) { reply(call, id, ERR_SERVER_DISCONNECT, NULL, 0); return; }
    if (m == -1) { reply(call, id, 0, body, end - body); return; }
    if (m != 0) { reply(call, id, CODE_MISSING_METHOD, NULL, 0); return; }
    char *text = get_str(body, end, 1);
    for (char *c = text; *c; c++) *c = toupper((unsigned char)*c);
    reply_str(call, id, 1, text);
    free(text);
}

/* ---- ApiTestService "cpp" ---- */
static svc_t *start(apitest_t *t, int hello)
{
    svc_t *s = calloc(1, sizeof *s);
    s->running = 1;
    s->next = t->all; t->all = s;
    server_t *srv = api_server_create(t->bus, hello ? "HelloService" : "ShoutService", "", hello ? hello_rpc : shout_rpc, s);
    if (hello) {
        s->table = api_server_create_table(srv, "greetings", "");
        s->shout = api_client_create(t->bus, "ShoutService", "");
    }
    return s;
}

static void stop(svc_t **s)
{
    if (*s) (*s)->running = 0;
    *s = NULL;
}

static void api_rpc(const uint8_t *buf, int64_t len, void *call, void *extra)
{
    apitest_t *t = extra;
    int32_t id, m; const uint8_t *body, *end;
    if (!parse_frame(buf, len, &id, &m, &body, &end)) return;
    switch (m) {
    case -1: reply(call, id, 0, body, end - body); return;
    case 0: break;                                                   /* test_empty_reply */
    case 1: stop(&t->hello); t->hello = start(t, 1); break;          /* run_hello_service */
    case 2: stop(&t->hello); break;                                  /* stop_hello_service */
    case 3: stop(&t->shout); t->shout = start(t, 0); break;          /* run_shout_service */
    case 4: stop(&t->shout); break;                                  /* stop_shout_service */
    default: reply(call, id, CODE_MISSING_METHOD, NULL, 0); return;
    }
    reply(call, id, 0, NULL, 0);   /* an empty UnitTestResult */
}

EXPORT void *apitest_start_apitest_service(void)
{
    apitest_t *t = calloc(1, sizeof *t);
    t->bus = api_create_quickbus((const uint8_t *)"", 0);   /* its own bus: no ports from the config */
    api_server_create(t->bus, "ApiTestService", "cpp", api_rpc, t);
    return t;
}

EXPORT void *apitest_get_apitest_zalsator(apitest_t *t) { return t ? t->bus : NULL; }

/* the bus stops (no callback runs after this); its records stay, so late calls from clients are harmless */
EXPORT void apitest_stop_apitest_service(apitest_t *t)
{
    if (!t) return;
    api_destroy_quickbus(t->bus);
    for (svc_t *s = t->all, *next; s; s = next) {
        next = s->next;
        for (int i = 0; i < s->nkeys; i++) free(s->keys[i]);
        free(s->keys); free(s);
    }
    free(t);
}
