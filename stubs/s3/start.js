// Stand-in for AWS S3, which holds the market data bucket of 005 history/DataDownloader: s3rver serving a directory.
// node start.js DIR [PORT] [BUCKET...]: serves DIR on 127.0.0.1:PORT (default 4568) with the buckets
// (default cme-briribex-datamine) made if missing; credentials S3RVER/S3RVER; prints "listening" once ready.
const S3rver = require('s3rver');
const [directory, port = '4568', ...buckets] = process.argv.slice(2);
if (!directory) { console.error('usage: node start.js DIR [PORT] [BUCKET...]'); process.exit(2); }
new S3rver({ address: '127.0.0.1', port: +port, directory, silent: true,
  configureBuckets: (buckets.length ? buckets : ['cme-briribex-datamine']).map(name => ({ name })) })
  .run().then(() => console.log(`listening on http://127.0.0.1:${port}`), e => { console.error(e); process.exit(1); });
