#!/usr/bin/env python3
# Stand-in for the game server, the update server and the VK API, which can't be had here.
# It serves the reply files in stubs/replies/ (and hands VK API paths to stubs/vk.py); it is not a
# rebuilt server. Usage: python3 stubs/standin.py PORT [--log FILE] [--release VERSION]   (listens on 127.0.0.1:PORT)
# Some replies follow the request and a little state per player: see the functions after reply(). It keeps each
# player's battle (getBoss, startBattle, hitBoss, retreatBattle) and, as the damage sync server
# (/guild/update/bm.php), the guild damage the players upload; /guild_dw/sync.php answers the guild's fake/count list
# from replies/sync.getXML.xml.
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
MOVES = 3  # event moves a player has until an events.buy* refills them
moves = {}  # events.* moves: steps left per user (MOVES, refilled by events.buy*), so the event move loops end
combos = {}  # hitBoss on a combo boss (2-4): the user's right hits since startBattle, so a combo can finish
COMBO = ['3', '1']  # the one combo known here: солнышко, глаз (spell ids)
MUDDY = {'fight': 'Замут отбит', 'refuse': 'Отказались от замута'}  # doMuddy: the result of each action


def log(line):
    with lock:
        print(line, flush=True)
        if logfile:
            with open(logfile, 'a', encoding='utf-8') as f:
                f.write(line + '\n')


def parse(raw, vk=False):  # vk: the VK API's form bodies are UTF-8, with "+" for a space
    params = {}
    for pair in raw.split(b'&'):
        if pair:
            k, _, v = pair.partition(b'=')
            if vk:
                params[k.decode('utf-8')] = unquote_to_bytes(v.replace(b'+', b' ')).decode('utf-8', 'replace')
                continue
            try:
                params[k.decode('cp1251')] = unquote_to_bytes(v).decode('cp1251')
            except UnicodeDecodeError:
                params[k.decode('cp1251')] = v.decode('cp1251', 'replace')
    return params


def reply(method, params):
    race_work(method, params)
    if method == 'getInfo':  # a fresh profile: doCityAction counts down again from here
        energy.pop(params.get('user'), None)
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
                    m = moves[params.get('user')] = moves.get(params.get('user'), MOVES) - 1
                body = body.replace('{code}', '0' if m >= 0 else '1').replace('{msg}', 'ходов осталось: %d' % m if m >= 0 else 'ходов больше нет')
            elif method.startswith('events.buy'):
                moves.pop(params.get('user'), None)
            if method == 'doMuddy':
                body = body.replace('{result}', MUDDY.get(params.get('action'), 'нет такого действия'))
            if method in FIGHT:
                body = fight(method, params, body)
            return body
    log('unknown method ' + method)
    return '<result>0</result>'


# Fights: one battle per player, from startBattle until its result screen has been shown once.
FIGHT = ('getBoss', 'startBattle', 'hitBoss', 'retreatBattle')
DAMAGE = {'1': 15, '2': 10, '3': 20, '4': 100, '5': 200, '6': 300, '7': 25}  # a hit's damage by spell id
GUILD = ('1', '2', '3')  # the guild of getInfo.xml: two of its other players hit the boss at each getBoss
SHARE = (20, 10)  # ... each by this percentage of the boss's health
LENGTH = 8 * 3600  # a battle's time (s): getBoss sends the time it has left
battles = {}  # user: {id, type, name, h_full, start, end, status, damage {uid: total}, spells {id: total}, events}


def targets():
    with open(os.path.join(REPLIES, 'getData.json'), encoding='utf-8') as f:
        data = json.load(f)
    t = {('boss', b['id']): (b['name'], int(b['health'])) for b in data['bosses']}
    t.update({('node', n['id']): (n['name'], int(n['health'])) for n in data['guilds']['dungeonNodes']})
    return t


def strike(b, uid, damage):
    b['damage'][uid] = b['damage'].get(uid, 0) + damage
    if sum(b['damage'].values()) >= b['h_full'] and 'end' not in b:
        b.update(end=int(time.time()), status='win')


def fight(method, params, body):
    user, now = params.get('user'), int(time.time())
    with lock:
        b = battles.get(user)
        running = b is not None and 'end' not in b
        f = {'code': '0', 'msg': '', 'damage': '', 'combo': '', 'screen': '<screen>main</screen>'}
        if method == 'startBattle':
            target = targets().get((params.get('type', 'boss'), params.get('boss_id')))
            if running or target is None:
                f.update(code='1', msg='Бой уже идёт' if running else 'Нет такого босса')
            else:
                battles[user] = dict(id=params['boss_id'], type=params.get('type', 'boss'), name=target[0], h_full=target[1],
                                     start=now, damage={}, spells={}, events=[])
                combos.pop(user, None)
                f['msg'] = 'Бой начат'
        elif method == 'retreatBattle':
            if running:
                b.update(end=now, status='retreat')
            f.update(code='0' if running else '1', msg='Отступили' if running else 'Боя нет')
        elif method == 'hitBoss':
            if not running or b['id'] != params.get('boss_id'):
                f.update(code='1', msg='Боя нет')
            else:
                spell = params.get('spell_id')
                d = DAMAGE.get(spell, 0) * int(params.get('amount') or 1)
                b['spells'][spell] = b['spells'].get(spell, 0) + d
                strike(b, user, d)
                f.update(damage='<damage>%d</damage>' % d, msg='Удар прошёл' if 'end' not in b else 'Босс повержен')
                if b['type'] == 'boss' and b['id'] in ('2', '3', '4'):
                    # a wrong hit breaks the chain; the whole combo is rewarded and starts over
                    h = combos.get(user, []) + [spell]
                    h = h if h == COMBO[:len(h)] else []
                    combos[user] = h if h != COMBO else []
                    f['combo'] = '<spell_combo><hits_log>%s</hits_log>%s</spell_combo>' % (
                        ','.join(h), '<rewards><reward>1</reward></rewards>' if h == COMBO else '')
        elif running:  # getBoss: the other players hit first
            for uid, share in zip([u for u in GUILD if u != user][-2:], SHARE):
                d = b['h_full'] * share // 100
                b['events'].insert(0, (uid, d))
                strike(b, uid, d)
        if method == 'getBoss' and b is not None:
            rating = ''.join('<friend><uid>%s</uid><damage>%d</damage></friend>' % kv
                             for kv in sorted(b['damage'].items(), key=lambda kv: -kv[1]))
            h_now = b['h_full'] - sum(b['damage'].values())
            if 'end' not in b:
                f['screen'] = ('<screen>battle</screen><boss><id>%s</id><type>%s</type><h_full>%d</h_full><h_now>%d</h_now>'
                               '<battle_time>%d</battle_time><hit_log>%s</hit_log></boss><latest_events><friends_rating>%s'
                               '</friends_rating><events>%s</events></latest_events><my_damage>%s</my_damage>') % (
                    b['id'], b['type'], b['h_full'], h_now, max(LENGTH - (now - b['start']), 0), ','.join(combos.get(user, [])), rating,
                    ''.join('<friend><uid>%s</uid><damage>%d</damage></friend>' % e for e in b['events']),
                    ''.join('<spell>%d</spell>' % b['spells'][k] for k in sorted(b['spells'])))
            else:  # the result, once
                f['screen'] = ('<screen>boss</screen><battle_result><status>%s</status><h_full>%d</h_full><h_now>%d</h_now>'
                               '<length>%d</length><finish_ts>%d</finish_ts><name>%s</name><friends_rating>%s</friends_rating>'
                               '</battle_result>') % (b['status'], b['h_full'], h_now, b['end'] - b['start'], b['end'], b['name'], rating)
                del battles[user]
    for k, v in f.items():
        body = body.replace('{%s}' % k, v)
    return body


# Damage sync (<sync server>/guild/update/bm.php): keeps the guild damage the players upload.
synced = {}  # uploader uid: time of his last upload
damages = {}  # member uid: {date: the highest damage an upload gave for that day}


def sync(params):
    import xml.etree.ElementTree as ET
    users = ET.fromstring(params.get('data', '<data/>')).iter('user')
    with lock:
        synced[params.get('uid')] = int(time.time())
        for user in users:
            days = damages.setdefault(user.findtext('uid'), {})
            for h in user.iter('history'):
                days[h.findtext('date')] = max(days.get(h.findtext('date'), 0), int(h.findtext('damage') or 0))
        return '<data><updates>%s</updates><users>%s</users></data>' % (
            ''.join('<update><uid>%s</uid><ts>%d</ts></update>' % kv for kv in synced.items()),
            ''.join('<user><uid>%s</uid>%s</user>' % (uid, ''.join('<history><date>%s</date><damage>%d</damage></history>' % dd
                                                                   for dd in days.items())) for uid, days in damages.items()))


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
    the others slower). It is won with every task done before the first opponent is through, else lost; after
    chestRace.claim of a won or lost race a new one is assigned."""
    method, user, now = params['method'], params.get('user'), int(time.time())
    with open(os.path.join(REPLIES, 'chestRace.get.json'), encoding='utf-8') as f:
        data = json.load(f)
    race = data['race']
    with lock:
        r = races.setdefault(user, {'assignTS': now, 'acceptTS': 0, 'done': {}, 'looks': 0, 'won': 0, 'lost': 0})
        won = r['acceptTS'] and r['looks'] < LOOKS and all(r['done'].get(t['id'], 0) >= t['target'] for t in race['tasks'])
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
        r['looks'] += bool(r['acceptTS']) and not won  # a won race stops there
        race.update(assignTS=r['assignTS'], acceptTS=r['acceptTS'], todayWinsCount=race['todayWinsCount'] + r['won'],
                    winsCount=race['winsCount'] + r['won'], enemyWins=race['enemyWins'] + r['lost'])
        for t in race['tasks']:
            t['progress'] = min(t['target'], r['done'].get(t['id'], 0))
        for i, o in enumerate(race['opponents']):
            o['progress'] = '%g' % min(1, r['looks'] / LOOKS / (i + 1))
    return json.dumps(data, ensure_ascii=False)


tomb = {}  # events.moveTombPVP: the player's node on the tomb map (current, previous)


def tomb_move(body, params):
    """events.moveTombPVP: a move to a node next to the player's (the map's children in getData) moves him, while
    moves are left; getInfo shows his node as curNode and prevNode."""
    user, node = params.get('user'), params.get('node')
    with open(os.path.join(REPLIES, 'getData.json'), encoding='utf-8') as f:
        events = json.load(f)['events']['events']
    nodes = {n['id']: n for e in events for m in e.get('maps', []) if m['id'] == params.get('mapId') for n in m['nodes']}
    with lock:
        cur = tomb.get(user, ('1', '1'))[0]
        if node not in [c['id'] for c in nodes.get(cur, {}).get('children', [])]:
            return '{"code":1,"msg":"туда не пройти"}'
        if moves.get(user, MOVES) > 0:
            tomb[user] = (node, cur)
    return body


def tomb_position(body, params):
    cur, prev = tomb.get(params.get('user'), ('1', '1'))
    return body.replace('<curNode>1</curNode><prevNode>1</prevNode>', '<curNode>%s</curNode><prevNode>%s</prevNode>' % (cur, prev))


def city_info(body, params):
    """getCityInfo: the block of the asked city in the reply file; a city without one gets <result>0</result>."""
    m = re.search(r'<data city="%s">.*?</data>' % re.escape(params.get('city', '')), body, re.S)
    return m.group(0).replace(' city="%s"' % params.get('city'), '', 1) if m else '<result>0</result>'


def placeholder_7z():
    """/pbm/BossManager.7z: a placeholder update, an empty 7z archive (signature header, no files)."""
    tail = bytes(20)  # next header offset, size and CRC: none
    return b'7z\xbc\xaf\x27\x1c\x00\x04' + zlib.crc32(tail).to_bytes(4, 'little') + tail


PER_PLAYER = {'getData': events_now, 'chestRace.get': chest_race, 'chestRace.accept': chest_race,
              'chestRace.claim': chest_race, 'getCityInfo': city_info, 'events.moveTombPVP': tomb_move, 'getInfo': tomb_position}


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
            params = parse(url.query.encode('latin-1'), True)
            params.update(parse(raw, True))
            log('vk ' + url.path + ' ' + repr(params))
            try:
                import vk
            except ImportError:
                return self.answer(404, 'text/plain', b'no vk stand-in')
            return self.answer(*vk.handle(url.path, params, self.headers.get('Host')))
        if url.path == '/photo.ico':  # the VK users' photo (stubs/vk/users.json)
            with open(os.path.join(HERE, '..', 'src', 'BM.ico'), 'rb') as f:
                return self.answer(200, 'image/x-icon', f.read())
        if url.path == '/pbm/version':
            log('version')
            with open(os.path.join(REPLIES, 'version.txt'), encoding='utf-8') as f:
                return self.answer(200, 'text/plain; charset=utf-8', (release or f.read().strip()).encode('utf-8'))
        if url.path == '/pbm/BossManager.7z':
            log('download ' + url.path)
            return self.answer(200, 'application/x-7z-compressed', placeholder_7z())
        params = parse(raw)
        if url.path == '/guild_dw/sync.php':  # the guild's fake and count list (replies/sync.getXML.xml)
            log('sync.php action=%s' % params.get('action'))
            if params.get('action') != 'getXML':
                return self.answer(200, 'text/plain', b'unknown action')
            with open(os.path.join(REPLIES, 'sync.getXML.xml'), 'rb') as f:
                return self.answer(200, 'text/xml; charset=utf-8', f.read())
        if url.path == '/guild/update/bm.php':
            log('sync uid=%s days=%s users=%s' % (params.get('uid'), params.get('days'),
                                                  ','.join(re.findall(r'<user><uid>(\w+)</uid>', params.get('data', '')))))
            return self.answer(200, 'text/plain; charset=utf-8', sync(params).encode('utf-8'))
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
