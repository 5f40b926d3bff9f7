#!/usr/bin/env python3
# STAND-IN FOR THE PAYMENT GATEWAYS (Alipay, ChinaBank, 99Bill). The real gateways cannot be reached from this
# machine, so this small server takes their place for the site and the tests. Like the gateways it checks the
# merchant's signature on each payment request and sends the browser back to the site with a signed result; but
# every order is UNPAID until a test's own call marks it paid (POST /paid?order=<id>). Merchant keys are read from the
# site's payment.config. It is not a gateway and does no more than the project needs.
#
#   python3 gateway.py --port 18080 --config 007_Web/config/payment.config
import argparse, hashlib, html, time, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qsl, urlencode

paid = set()
args = None


def md5(text):
    return hashlib.md5(text.encode('utf-8')).hexdigest().upper()


def merchant(name):
    item = ET.parse(args.config).getroot().find(name)
    return {e.tag: (e.text or '') for e in item}


def alipay_sign(params, key):
    return md5('&'.join(k + '=' + v for k, v in sorted(params.items())
                        if v and k not in ('sign', 'sign_type', 'tool')) + key).lower()


def bill_sign(params, names, key):
    return md5('&'.join(n + '=' + v for n, v in [(n, params.get(n)) for n in names] + [('key', key)] if v))


BILL_REQUEST = ['inputCharset', 'pageUrl', 'version', 'language', 'signType', 'merchantAcctId', 'payerName',
                'payerContactType', 'payerContact', 'orderId', 'orderAmount', 'orderTime', 'productName', 'productNum',
                'ext1', 'ext2', 'payType']
BILL_RETURN = ['merchantAcctId', 'version', 'language', 'signType', 'payType', 'bankId', 'orderId', 'orderTime',
               'orderAmount', 'dealId', 'bankDealId', 'dealTime', 'payAmount', 'fee', 'ext1', 'ext2', 'payResult', 'errCode']


def back(url, params):
    return url + ('&' if '?' in url else '?') + urlencode(params)


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body='', location=None):
        data = body.encode('utf-8')
        self.send_response(code)
        if location:
            self.send_header('Location', location)
        self.send_header('Content-Type', 'text/html; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.handle_request(dict(parse_qsl(urlsplit(self.path).query, keep_blank_values=True)))

    def do_POST(self):
        form = self.rfile.read(int(self.headers.get('Content-Length') or 0)).decode('utf-8')
        self.handle_request({**dict(parse_qsl(urlsplit(self.path).query)), **dict(parse_qsl(form, keep_blank_values=True))})

    def handle_request(self, p):
        route = urlsplit(self.path).path.strip('/').lower()
        if route == 'paid':
            paid.add(p.get('order', ''))
            return self.reply(200, 'OK')
        if route == 'alipay':
            m = merchant('AlipayInfo')
            if p.get('sign') != alipay_sign(p, m['Key']) or p.get('partner') != m['Partner']:
                return self.reply(200, 'ILLEGAL_SIGN')
            r = {'is_success': 'T', 'out_trade_no': p['out_trade_no'], 'subject': p.get('subject', ''),
                 'body': p.get('body', ''), 'total_fee': p['total_fee'], 'seller_id': m['Partner'],
                 'trade_no': 'A' + str(int(time.time() * 1000)),
                 'trade_status': 'TRADE_SUCCESS' if p['out_trade_no'] in paid else 'WAIT_BUYER_PAY'}
            r['sign'], r['sign_type'] = alipay_sign(r, m['Key']), 'MD5'
            return self.reply(302, location=back(p['return_url'], r))
        if route == 'chinabank':
            m = merchant('ChinaBankInfo')
            if p.get('v_md5info') != md5(p['v_amount'] + p['v_moneytype'] + p['v_oid'] + m['Partner'] + p['v_url'] + m['Key']):
                return self.reply(200, 'MD5 ERROR')
            status = '20' if p['v_oid'] in paid else '30'
            r = {'v_oid': p['v_oid'], 'v_pstatus': status, 'v_pstring': '支付完成' if status == '20' else '未支付',
                 'v_pmode': 'stand-in', 'v_amount': p['v_amount'], 'v_moneytype': p['v_moneytype'],
                 'remark1': p.get('remark1', ''), 'remark2': p.get('remark2', ''),
                 'v_md5str': md5(p['v_oid'] + status + p['v_amount'] + p['v_moneytype'] + m['Key'])}
            inputs = ''.join('<input type="hidden" name="%s" value="%s">' % (k, html.escape(v)) for k, v in r.items())
            return self.reply(200, '<form id="back" method="post" action="%s">%s</form>'
                                   '<script>document.getElementById("back").submit();</script>' % (html.escape(p['v_url']), inputs))
        if route == '99bill':
            m = merchant('__99BillInfo')
            if p.get('signMsg') != bill_sign(p, BILL_REQUEST, m['Merchant_Key']):
                return self.reply(200, 'SIGN ERROR')
            ok = p['orderId'] in paid
            r = {n: p.get(n, '') for n in BILL_RETURN}
            r.update(bankId='STANDIN', dealId='D' + str(int(time.time() * 1000)), dealTime=time.strftime('%Y%m%d%H%M%S'),
                     payAmount=p['orderAmount'] if ok else '', payResult='10' if ok else '11', errCode='' if ok else '31')
            r['signMsg'] = bill_sign(r, BILL_RETURN, m['Merchant_Key'])
            return self.reply(302, location=back(p['pageUrl'], r))
        self.reply(404, 'not found')

    def log_message(self, *a):
        pass


if __name__ == '__main__':
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=18080)
    ap.add_argument('--config', required=True)
    args = ap.parse_args()
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    print('listening', flush=True)
    server.serve_forever()
