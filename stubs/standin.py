#!/usr/bin/env python3
# Stand-in for the game server, the update server and the VK API, which can't be had here.
# It serves the reply files in stubs/replies/ (and hands VK API paths to stubs/vk.py); it is not a
# rebuilt server. Usage: python3 stubs/standin.py PORT [--log FILE] [--release VERSION]   (listens on 127.0.0.1:PORT)
# Some replies follow the request and a little state per player: see the functions after reply().
import json, os, re, sys, threading, time, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote_to_bytes, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
REPLIES = os.path.join(HERE, 'replies')
sys.path.insert(0, HERE)
logfile = None
release = None  # --release VERSION: the version the update server offers instead of replies/version.txt's
lock = threading.Lock()
energy = {}  # doCityAction: energy left per user, so the client's "while energy != 0" loop ends
moves = {}  # events.* moves: steps left per user (3, refilled by events.buy*), so the event move loops end
combos = {}  # hitBoss on a combo boss (2-4): the user's right hits since startBattle, so a combo can finish
COMBO = ['3', '1']  # the one combo known here: солнышко, глаз (spell ids)


def log(line):
    with lock:
        print(line, flush=True)
        if logfile:
            with open(logfile, 'a', encoding='utf-8') as f:
                f.write(line + '\n')


def parse(raw):
    params = {}
    for pair in raw.split(b'&'):
        if pair:
            k, _, v = pair.partition(b'=')
            try:
                params[k.decode('cp1251')] = unquote_to_bytes(v).decode('cp1251')
            except UnicodeDecodeError:
                params[k.decode('cp1251')] = v.decode('cp1251', 'replace')
    return params


def reply(method, params):
    race_work(method, params)
    if method == 'getInfo':  # a fresh profile: doCityAction counts down again from here
        energy.pop(params.get('user'), None)
    if method == 'startBattle':
        combos.pop(params.get('user'), None)
    for ext in ('.xml', '.json', '.txt'):
        path = os.path.join(REPLIES, method + ext)
        if method and '/' not in method and os.path.isfile(path):
            with open(path, encoding='utf-8') as f:
                body = f.read()
            if method in PER_PLAYER:
                body = PER_PLAYER[method](body, params)
            if method == 'doCityAction':
                with lock:
                    e = energy[params.get('user')] = max(energy.get(params.get('user'), 4) - 1, 0)
                body = body.replace('{energy}', str(e))
            if method in ('events.moveTombPVP', 'events.attackCollectionPVP', 'events.attackPD'):
                with lock:
                    m = moves[params.get('user')] = moves.get(params.get('user'), 3) - 1
                body = body.replace('{code}', '0' if m >= 0 else '1').replace('{msg}', 'ходов осталось: %d' % m if m >= 0 else 'ходов больше нет')
            elif method.startswith('events.buy'):
                moves.pop(params.get('user'), None)
            if method == 'hitBoss' and params.get('boss_id') in ('2', '3', '4'):
                with lock:  # a wrong hit breaks the chain; the whole combo is rewarded and starts over
                    h = combos.get(params.get('user'), []) + [params.get('spell_id')]
                    h = h if h == COMBO[:len(h)] else []
                    combos[params.get('user')] = h if h != COMBO else []
                body = body.replace('</result>', '<spell_combo><hits_log>%s</hits_log>%s</spell_combo></result>'
                                    % (','.join(h), '<rewards><reward>1</reward></rewards>' if h == COMBO else ''))
            return body
    log('unknown method ' + method)
    return '<result>0</result>'


# ---- replies computed from the request and the player's state: events, chest race, missions, update ----

def events_now(body, params):
    """getData: the player's event runs now, the others follow a week apart. The schedules, in id order, go to
    the players in turn (uid 1 the tomb, 2 the camps, 3 PD, 4 the tomb ...); each moves in time with its maps
    and dungeons."""
    data = json.loads(body)
    schedules = sorted(data['events']['schedule'], key=lambda s: s['id'])
    mine = (int(params.get('user')) - 1) % len(schedules)
    for k, s in enumerate(schedules):
        shift = int(time.time()) - 86400 + (k - mine) % len(schedules) * 7 * 86400 - s['start']
        for x in [s] + s['maps'] + s['dungeons']:
            for key in ('start', 'finish', 'end', 'expires'):
                if key in x:
                    x[key] += shift
    return json.dumps(data, ensure_ascii=False)


races = {}  # chestRace.*: the player's race (assigned, accepted, tasks done, looks since the start) and races won and lost
LOOKS = 10  # looks at a started race after which its first opponent is through
with open(os.path.join(REPLIES, 'getData.json'), encoding='utf-8') as f:
    RACE_TASKS = json.load(f)['chest_race']['tasks']
# the requests that do a race task: the task type (getData chest_race.tasks) and the param that says how many times
RACE_WORK = {'sendPresent': ('present', 'recipients'), 'hitBoss': ('damage', 'amount'), 'collide': ('collide', None),
             'collectionsRequestFriendsHelp': ('askItems', 'friends_uids'), 'collectionsSendGiftToFriend': ('sendItems', None),
             'battleRequestFriendsHelp': ('askHelp', 'friends_uids'), 'chestRace.logSocialSpam': ('spam', 'count'),
             'voteForFriend': ('vote2', None), 'doCityAction': ('city', None)}


def race_work(method, params):
    """A request that does a task of the player's started race adds to its progress: a mission only while
    energy is left, a vote only a 2."""
    user = params.get('user')
    r = races.get(user)
    if method not in RACE_WORK or not r or not r['acceptTS']:
        return
    if method == 'voteForFriend' and params.get('vote') != '2' or method == 'doCityAction' and energy.get(user, 4) == 0:
        return
    kind, key = RACE_WORK[method]
    n = len(params.get(key, '').split(',')) if key in ('recipients', 'friends_uids') else int(params.get(key) or 1)
    with lock:
        for t in RACE_TASKS:
            if t['type'] == kind and (kind != 'city' or t['cityId'] == params.get('city')):
                r['done'][t['id']] = r['done'].get(t['id'], 0) + n


def chest_race(body, params):
    """chestRace.get/accept/claim: the race is not started until chestRace.accept; then its tasks progress with
    the requests that do them and its opponents with each look at it (chestRace.get: the first a tenth of the way,
    the others slower). It is won with every task done, lost when the first opponent is through, and after
    chestRace.claim of a won or lost race a new one is assigned."""
    method, user, now = params['method'], params.get('user'), int(time.time())
    with open(os.path.join(REPLIES, 'chestRace.get.json'), encoding='utf-8') as f:
        data = json.load(f)
    race = data['race']
    with lock:
        r = races.setdefault(user, {'assignTS': now, 'acceptTS': 0, 'done': {}, 'looks': 0, 'won': 0, 'lost': 0})
        won = r['acceptTS'] and all(r['done'].get(t['id'], 0) >= t['target'] for t in race['tasks'])
        if method == 'chestRace.accept':
            if r['acceptTS']:
                return '{"code":1,"msg":"заруб уже идёт"}'
            r['acceptTS'] = now
        elif method == 'chestRace.claim':
            if not won and (not r['acceptTS'] or r['looks'] < LOOKS):
                return '{"code":1,"msg":"заруб не окончен"}'
            races[user] = dict(r, assignTS=now, acceptTS=0, done={}, looks=0, won=r['won'] + bool(won), lost=r['lost'] + (not won))
        if method != 'chestRace.get':
            return body
        r['looks'] += bool(r['acceptTS'])
        race.update(assignTS=r['assignTS'], acceptTS=r['acceptTS'], todayWinsCount=race['todayWinsCount'] + r['won'],
                    winsCount=race['winsCount'] + r['won'], enemyWins=race['enemyWins'] + r['lost'])
        for t in race['tasks']:
            t['progress'] = min(t['target'], r['done'].get(t['id'], 0))
        for i, o in enumerate(race['opponents']):
            o['progress'] = '%g' % min(1, r['looks'] / LOOKS / (i + 1))
    return json.dumps(data, ensure_ascii=False)


def city_info(body, params):
    """getCityInfo: the block of the asked city in the reply file; a city without one gets <result>0</result>."""
    m = re.search(r'<data city="%s">.*?</data>' % re.escape(params.get('city', '')), body, re.S)
    return m.group(0).replace(' city="%s"' % params.get('city'), '', 1) if m else '<result>0</result>'


def placeholder_7z():
    """/pbm/BossManager.7z: a placeholder update, an empty 7z archive (signature header, no files)."""
    tail = bytes(20)  # next header offset, size and CRC: none
    return b'7z\xbc\xaf\x27\x1c\x00\x04' + zlib.crc32(tail).to_bytes(4, 'little') + tail


PER_PLAYER = {'getData': events_now, 'chestRace.get': chest_race, 'chestRace.accept': chest_race,
              'chestRace.claim': chest_race, 'getCityInfo': city_info}


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, ctype, body):
        self.send_response(status)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def handle_any(self):
        url = urlsplit(self.path)
        n = int(self.headers.get('Content-Length') or 0)
        raw = self.rfile.read(n) if n else b''
        if url.path.startswith('/method/') or url.path.startswith('/oauth/'):
            params = parse(url.query.encode('latin-1'))
            params.update(parse(raw))
            log('vk ' + url.path + ' ' + repr(params))
            try:
                import vk
            except ImportError:
                return self.answer(404, 'text/plain', b'no vk stand-in')
            return self.answer(*vk.handle(url.path, params))
        if url.path == '/pbm/version':
            log('version')
            with open(os.path.join(REPLIES, 'version.txt'), encoding='utf-8') as f:
                return self.answer(200, 'text/plain; charset=utf-8', (release or f.read().strip()).encode('utf-8'))
        if url.path == '/pbm/BossManager.7z':
            log('download ' + url.path)
            return self.answer(200, 'application/x-7z-compressed', placeholder_7z())
        params = parse(raw)
        method = params.get('method', '')
        log(method + ' ' + ' '.join('%s=%s' % kv for kv in params.items() if kv[0] not in ('method', 'key')))
        self.answer(200, 'text/plain; charset=utf-8', reply(method, params).encode('utf-8'))

    do_GET = do_POST = handle_any

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    if '--log' in sys.argv:
        logfile = sys.argv[sys.argv.index('--log') + 1]
    if '--release' in sys.argv:
        release = sys.argv[sys.argv.index('--release') + 1]
    server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
    log('stand-in listening on 127.0.0.1:%s' % sys.argv[1])
    server.serve_forever()
