/* Stand-in for libspark's replay/simulation exports: the replay driver of 005 Native.cs
   (create/destroy_replay_driver, set_md_callback, set_security_callback, run, do_work, advance_time,
   set_time, push_security/book/ticker/mbo, get_security_from_replay_json; register_algo is in algodriver.c).

   run(file, regex, SecurityType, min, max) reads the coconut format Co2DataStream reads (plain, no .bz2):
   [int32 n][n bytes co2.CoconutReplayHeader] then [int32 len][len bytes co2.MDReply]... (little-endian).
   Each MDReply.channels ChannelReply {channel 1: SecurityChannel {time 1 (ns since 1970), type 3,
   symbol 5}, updates 3, snapshot 10: {snapshots 1}} is skipped when SecurityType is set (not 0) and
   differs from channel.type, or its time (as .NET ticks) is after max (0: unbounded). One before min
   (0: unbounded) only builds the security cache and the order sink's books: no clock move, no callbacks.
   As in Co2DataStream, snapshots are used until the first channel without one, updates after that.
   Each ChannelUpdate {key 1, security 2, ...} refreshes the security cache when it carries a security
   (else its key must be known); its security desc, cut from where the channel symbol starts in it, must
   match the regex (POSIX extended, unanchored; empty matches all). Then the clock moves to the channel
   time, the security callback gets the Security bytes the first time a matching security is seen, the
   order sink (md_observer) sees the update, and the md callback gets the ChannelUpdate bytes. At the end
   of the file the clock moves on to each event the order sink still has due, so those are delivered too.
   Callback `time` arguments are the driver clock in ns since 1970. Callbacks run on the calling thread
   (of run, do_work, push_*...), whatever `threaded` says. */
#define _GNU_SOURCE
#include "replay.h"
#include <math.h>
#include <regex.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

pthread_mutex_t rp_mu = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;

typedef struct sec { struct sec *next; uint32_t key; buf_t bytes; char desc[256]; int told; } sec_t;
typedef struct { regex_t re; int all, first; int32_t type; uint64_t min, max; } filter_t;

static sec_t *sec_find(driver_t *d, uint32_t key)
{
    sec_t *s;
    for (s = d->secs; s && s->key != key; s = s->next) ;
    return s;
}

static sec_t *sec_put(driver_t *d, uint32_t key, const uint8_t *p, size_t n)
{
    sec_t *s = sec_find(d, key), **pp = &d->secs;
    uint32_t id;
    if (!s) {
        while (*pp) pp = &(*pp)->next;
        *pp = s = calloc(1, sizeof *s);
        s->key = key;
    }
    s->bytes.n = 0;
    sp_put(&s->bytes, p, n);
    sec_info(p, n, &id, s->desc, sizeof s->desc);
    sink_security(d->sink, key, s->desc);
    return s;
}

static void md(driver_t *d, uint32_t key, const uint8_t *p, size_t n)
{
    sink_pump(d->sink);
    sink_md(d->sink, key, p, n);
    sink_pump(d->sink);
    if (d->mcb && !d->dead) d->mcb(d->now, p, n);
}

static void entry(driver_t *d, filter_t *c, uint64_t time, const char *symbol, const uint8_t *e, size_t n, int quiet)
{
    uint64_t v; const uint8_t *sd;
    uint32_t key = (uint32_t)pb_get(e, n, 1);
    sec_t *s = sec_find(d, key);
    if (sp_pb_find(e, e + n, 2, &v, &sd)) s = sec_put(d, key, sd, v);
    else if (!s) return;
    const char *cut = strstr(s->desc, symbol);
    if (!c->all && regexec(&c->re, cut ? cut : "Warning. Check security definition.", 0, NULL, 0)) return;
    if (quiet) { sink_md(d->sink, key, e, n); return; }
    d->now = time;
    if (!s->told && d->scb) { s->told = 1; d->scb(d->now, s->bytes.p, s->bytes.n); }
    if (!d->dead) md(d, key, e, n);
}

static void reply(driver_t *d, filter_t *c, const uint8_t *p, size_t n)
{
    uint32_t f, g; int wt, wt2; uint64_t v, l, cl, sl; const uint8_t *cr, *ch, *sn, *x, *sym;
    char symbol[128];
    const uint8_t *rend = p + n;
    while (sp_pb_next(&p, rend, &f, &wt, &v, &cr) > 0) {
        if (f != 1 || wt != 2) continue;
        if (!sp_pb_find(cr, cr + v, 1, &cl, &ch)) cl = 0, ch = cr;
        uint64_t time = pb_get(ch, cl, 1), ticks = ns_to_ticks(time);
        if ((c->type && (int32_t)pb_get(ch, cl, 3) != c->type) || (c->max && ticks > c->max))
            continue;
        int quiet = c->min && ticks < c->min;
        symbol[0] = 0;
        if (sp_pb_find(ch, ch + cl, 5, &l, &sym)) snprintf(symbol, sizeof symbol, "%.*s", (int)l, (const char *)sym);
        int snap = sp_pb_find(cr, cr + v, 10, &sl, &sn);
        if (c->first && !snap) c->first = 0;
        const uint8_t *q = c->first ? sn : cr, *end = c->first ? sn + sl : cr + v;
        uint32_t want = c->first ? 1 : 3;
        while (!d->dead && sp_pb_next(&q, end, &g, &wt2, &l, &x) > 0)
            if (g == want && wt2 == 2) entry(d, c, time, symbol, x, l, quiet);
    }
}

static void free_driver(driver_t *d)
{
    if (d->sink) sink_attach(d->sink, NULL);
    for (algo_t *a = d->algos; a; a = a->next) a->drv = NULL;
    for (sec_t *s = d->secs, *n; s; s = n) { n = s->next; free(s->bytes.p); free(s); }
    free(d);
}

/* ---- exports ---- */
EXPORT driver_t *create_replay_driver(sink_t *md_observer, md_cb_t security_cb, int32_t threaded)
{
    driver_t *d = calloc(1, sizeof *d);
    pthread_mutex_lock(&rp_mu);
    d->sink = md_observer; d->scb = security_cb; d->threaded = threaded;
    sink_attach(md_observer, d);
    pthread_mutex_unlock(&rp_mu);
    return d;
}

EXPORT void destroy_replay_driver(driver_t *d)
{
    if (!d) return;
    pthread_mutex_lock(&rp_mu);
    d->dead = 1;
    if (!d->running) free_driver(d);   /* else run frees it when it stops */
    pthread_mutex_unlock(&rp_mu);
}

EXPORT void set_md_callback(driver_t *d, md_cb_t cb) { pthread_mutex_lock(&rp_mu); if (d) d->mcb = cb; pthread_mutex_unlock(&rp_mu); }
EXPORT void set_security_callback(driver_t *d, md_cb_t cb) { pthread_mutex_lock(&rp_mu); if (d) d->scb = cb; pthread_mutex_unlock(&rp_mu); }

EXPORT void run(driver_t *d, const char *file, const char *security_desc, int32_t security_type, uint64_t min_date, uint64_t max_date)
{
    filter_t c = { .all = !security_desc || !*security_desc, .first = 1, .type = security_type, .min = min_date, .max = max_date };
    buf_t b = { 0 };
    int32_t n;
    FILE *f;
    if (!d) return;
    if (!c.all && regcomp(&c.re, security_desc, REG_EXTENDED | REG_NOSUB)) { sp_log(L_ERROR, "replay: bad regex '%s'", security_desc); return; }
    if (!(f = fopen(file ? file : "", "rb"))) sp_log(L_ERROR, "replay: cannot open '%s'", file ? file : "");
    pthread_mutex_lock(&rp_mu);
    d->running++;
    pthread_mutex_unlock(&rp_mu);
    if (f && fread(&n, 4, 1, f) == 1 && n >= 0 && !fseek(f, n, SEEK_CUR))
        while (fread(&n, 4, 1, f) == 1 && n >= 0) {
            if ((size_t)n > b.cap) b.p = realloc(b.p, b.cap = n);
            if (fread(b.p, 1, n, f) != (size_t)n) break;
            pthread_mutex_lock(&rp_mu);
            if (!d->dead) reply(d, &c, b.p, n);
            int stop = d->dead;
            pthread_mutex_unlock(&rp_mu);
            if (stop) break;
        }
    pthread_mutex_lock(&rp_mu);
    for (uint64_t due; !d->dead && (due = sink_due(d->sink)) > d->now; sink_pump(d->sink)) d->now = due;
    if (!--d->running && d->dead) free_driver(d);
    pthread_mutex_unlock(&rp_mu);
    if (f) fclose(f);
    if (!c.all) regfree(&c.re);
    free(b.p);
}

EXPORT void do_work(driver_t *d)
{
    pthread_mutex_lock(&rp_mu);
    if (d) sink_pump(d->sink);
    pthread_mutex_unlock(&rp_mu);
}

/* moves the clock by `microseconds` in `steps` equal steps, delivering what falls due after each */
EXPORT void advance_time(driver_t *d, uint64_t microseconds, uint32_t steps)
{
    uint64_t total = microseconds * 1000;
    if (!d) return;
    if (!steps) steps = 1;
    pthread_mutex_lock(&rp_mu);
    for (uint32_t i = 0; i < steps; i++) {
        d->now += total / steps + (i + 1 == steps ? total % steps : 0);
        sink_pump(d->sink);
    }
    pthread_mutex_unlock(&rp_mu);
}

EXPORT void set_time(driver_t *d, uint64_t clock_now_ticks)
{
    pthread_mutex_lock(&rp_mu);
    if (d) d->now = ticks_to_ns(clock_now_ticks);
    pthread_mutex_unlock(&rp_mu);
}

EXPORT void push_security(driver_t *d, const uint8_t *p, int32_t len)
{
    uint32_t id; char desc[256];
    if (!d || !p) return;
    pthread_mutex_lock(&rp_mu);
    sec_info(p, len, &id, desc, sizeof desc);
    sec_put(d, id, p, len)->told = 1;
    if (d->scb) d->scb(d->now, p, len);
    pthread_mutex_unlock(&rp_mu);
}

/* push_book/ticker/mbo: a ChannelUpdate {key 1, direct 3 | last_trade 6 | mbo_increments 103} */
static void push(driver_t *d, uint32_t id, uint32_t field, const uint8_t *p, int32_t len)
{
    buf_t u = { 0 };
    if (!d || !p) return;
    sp_pb_uint(&u, 1, id);
    sp_pb_bytes(&u, field, p, len);
    pthread_mutex_lock(&rp_mu);
    md(d, id, u.p, u.n);
    pthread_mutex_unlock(&rp_mu);
    free(u.p);
}
EXPORT void push_book(driver_t *d, uint32_t id, const uint8_t *p, int32_t len) { push(d, id, 3, p, len); }
EXPORT void push_ticker(driver_t *d, uint32_t id, const uint8_t *p, int32_t len) { push(d, id, 6, p, len); }
EXPORT void push_mbo(driver_t *d, uint32_t id, const uint8_t *p, int32_t len) { push(d, id, 103, p, len); }

/* ---- get_security_from_replay_json: protobuf JSON of a cached Security ----
   Per message: "<number><kind> <jsonName>" with kind b bool, u uint32, i int32/enum, U uint64, I int64,
   d double, s string, m<N> message SPEC[N]; R before the kind: repeated. */
static const char *SPEC[] = {
    /* 0 Security */ "1b subscribable 10u id 11s symbol 15s ppid 20i exchange 30m1 contractSpec 40i currency "
        "100m3 future 101m4 option 110m5 spread 120m6 synthetic 140m8 fixedIncome 150m9 equity 200m10 glbx "
        "210m11 cboe 220m11 cfe 230m12 ice 240m13 cqg 250m13 general",
    /* 1 ContractSpecification */ "10d tick 35Rm2 variableTickTable 20d deprecatedPriceBreak 30d deprecatedHighTick "
        "40d cashPerPoint 50d priceMultiplier 60u mainFraction 61u subFraction 62u priceDisplayFormat",
    /* 2 VariableTickEntry */ "1d bound 2d tick",
    /* 3 FutureContract */ "20u expirationYear 30u expirationMonth 40u expirationDay 50U expirationTime",
    /* 4 OptionContract */ "1d strike 2u expirationYear 3u expirationMonth 4u expirationDay 5i callPut "
        "8U expirationTime 9i exerciseStyle 10m0 underlyingSecurity",
    /* 5 SpreadContract */ "1b normalized 2b isUds 10Rm7 legs",
    /* 6 SyntheticContract */ "1s name 20Rm7 legs 30i priceCalc",
    /* 7 ContractLeg */ "10m0 security 20d quantity 30i side 40d priceMultiplier 45d price 50d legDelta 60i marketDataType",
    /* 8 FixedIncomeContract */ "20d couponRate 30u maturityYear 40u maturityMonth 50u maturityDay",
    /* 9 EquityContract */ "",
    /* 10 GLBXExchangeData */ "10U exchangeId 20s securityDesc 21s cfiCode 22s cmeSymbol 30u doNotUseMainFraction "
        "31u doNotUseSubFraction 32u doNotUsePriceDisplayFormat 33u marketSegmentId",
    /* 11 CBOE/CFE */ "10I exchangeId 20s securityDesc 30i classKey",
    /* 12 ICEExchangeData */ "10I exchangeId 15s securityDesc 17i priceDenominator 20i dealDenominator "
        "30i settleDenominator 100s marketDescription 110s clearedAlias 120s productName 130s hubAlias "
        "140s stripName 150s micCode 160b isStrip",
    /* 13 CQG/General */ "10I exchangeId 20s securityDesc 30s instrumentName",
};

static void json_msg(buf_t *o, const uint8_t *p, const uint8_t *end, int spec);

static void json_value(buf_t *o, char kind, int child, uint64_t v, const uint8_t *d)
{
    char t[40]; double x;
    switch (kind) {
    case 'b': snprintf(t, sizeof t, "%s", v ? "true" : "false"); break;
    case 'u': snprintf(t, sizeof t, "%u", (uint32_t)v); break;
    case 'i': snprintf(t, sizeof t, "%d", (int32_t)v); break;
    case 'U': snprintf(t, sizeof t, "\"%llu\"", (unsigned long long)v); break;
    case 'I': snprintf(t, sizeof t, "\"%lld\"", (long long)v); break;
    case 'd': memcpy(&x, &v, 8);
        snprintf(t, sizeof t, isnan(x) ? "\"NaN\"" : isinf(x) ? (x > 0 ? "\"Infinity\"" : "\"-Infinity\"") : "%.17g", x); break;
    case 'm': json_msg(o, d, d + v, child); return;
    default:   /* 's' */
        sp_put(o, "\"", 1);
        for (uint64_t i = 0; i < v; i++) {
            if (d[i] == '"' || d[i] == '\\') sp_put(o, "\\", 1);
            if (d[i] < 0x20) { snprintf(t, sizeof t, "\\u%04x", d[i]); sp_put(o, t, 6); }
            else sp_put(o, d + i, 1);
        }
        snprintf(t, sizeof t, "\"");
    }
    sp_put(o, t, strlen(t));
}

static void json_key(buf_t *o, const char *name, int *first)
{
    sp_put(o, *first ? "\"" : ",\"", *first ? 1 : 2);
    sp_put(o, name, strlen(name));
    sp_put(o, "\":", 2);
    *first = 0;
}

static void json_msg(buf_t *o, const uint8_t *p, const uint8_t *end, int spec)
{
    const char *s = SPEC[spec];
    unsigned num; char kind[8], name[40]; int len, first = 1;
    sp_put(o, "{", 1);
    while (sscanf(s, "%u%7[A-Za-z0-9] %39s%n", &num, kind, name, &len) == 3) {
        int rep = kind[0] == 'R', count = 0, found = 0, wt, child = atoi(kind + rep + 1);
        uint32_t f; uint64_t v, lv = 0; const uint8_t *d, *ld = NULL, *q = p;
        s += len;
        while (sp_pb_next(&q, end, &f, &wt, &v, &d) > 0) {
            if (f != num) continue;
            if (!rep) { found = 1; lv = v; ld = d; continue; }
            if (!count++) { json_key(o, name, &first); sp_put(o, "[", 1); }
            else sp_put(o, ",", 1);
            json_value(o, kind[rep], child, v, d);
        }
        if (count) sp_put(o, "]", 1);
        if (found) { json_key(o, name, &first); json_value(o, kind[rep], child, lv, ld); }
    }
    sp_put(o, "}", 1);
}

/* the first security seen (run or push_security) whose desc matches the regex, as protobuf JSON; "" if none */
EXPORT char *get_security_from_replay_json(driver_t *d, const char *security_desc_regex)
{
    regex_t re; buf_t o = { 0 };
    int all = !security_desc_regex || !*security_desc_regex;
    if (!all && regcomp(&re, security_desc_regex, REG_EXTENDED | REG_NOSUB)) return strdup("");
    pthread_mutex_lock(&rp_mu);
    for (sec_t *s = d ? d->secs : NULL; s && !o.n; s = s->next)
        if (all || !regexec(&re, s->desc, 0, NULL, 0)) json_msg(&o, s->bytes.p, s->bytes.p + s->bytes.n, 0);
    pthread_mutex_unlock(&rp_mu);
    if (!all) regfree(&re);
    sp_put(&o, "", 1);
    return (char *)o.p;
}
