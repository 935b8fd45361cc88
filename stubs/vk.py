# Stand-in for the VK API and its sign-in, which can't be had here. /method/<name> answers from
# the reply files in stubs/vk/<name>.json (the VK API's JSON shape {"response": ...}); /oauth/ hands
# out a token (no credentials, nothing stored). Called by standin.py: handle(path, params, host).
# Data-driven: a file {"by": PARAM, "replies": {VALUE: reply, "*": default}} picks its reply by a
# request param; users.get filters users.json by user_ids; item lists are filtered by list_id and
# paged by offset/count; friends.get without fields gives ids only, with fields it adds the
# asked ones from users.json.
import json, os

HERE = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'vk')


def load(name):
    path = os.path.join(HERE, name + '.json')
    if os.path.isfile(path):
        with open(path, encoding='utf-8') as f:
            return json.load(f)


def load_users(host):  # users.json, its photos made addresses on the stand-in
    return [dict(u, photo_100='http://' + host + u['photo_100']) for u in load('users')]


def method(name, params, host):
    if name == 'users.get':
        users = load_users(host)
        ids = params.get('user_ids', '').split(',')
        return {'response': [u for i in ids for u in users if i in (str(u['id']), u.get('screen_name'))]}
    data = load(name)
    if data is None:
        return {'error': {'error_code': 3, 'error_msg': 'Unknown method passed'}}
    if 'by' in data:
        data = data['replies'].get(params.get(data['by']), data['replies']['*'])
    if name == 'friends.areFriends':
        return {'response': [{'user_id': int(i), 'friend_status': data.get(i, 0)} for i in params.get('user_ids', '').split(',')]}
    resp = data.get('response')
    if isinstance(resp, dict) and 'items' in resp:
        items = resp['items']
        if 'list_id' in params:
            items = [u for u in items if int(params['list_id']) in u.get('lists', [])]
        if name == 'friends.get' and 'fields' not in params:
            items = [u['id'] if isinstance(u, dict) else u for u in items]
        elif name == 'friends.get':  # the asked fields a friend has in users.json
            users = {u['id']: u for u in load_users(host)}
            items = [dict(u, **{f: users[u['id']][f] for f in params['fields'].split(',') if f in users.get(u['id'], {})}) for u in items]
        off = int(params.get('offset', 0))
        data = {'response': dict(resp, count=len(items), items=items[off:off + int(params.get('count', len(items)))])}
    return data


def handle(path, params, host):
    if path.startswith('/oauth/'):
        data = {'access_token': 'standin-token', 'expires_in': 0, 'user_id': 1}
    else:
        data = method(path[len('/method/'):], params, host)
    return 200, 'application/json; charset=utf-8', json.dumps(data, ensure_ascii=False).encode('utf-8')
