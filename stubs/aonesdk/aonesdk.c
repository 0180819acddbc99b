/*
 * Stand-in for the native "aonesdk" platform SDK (sign-in, billing, analytics, share and
 * notifications) that src/CalvotorDLL.cs imports. It exports every function CalvotorDLL declares,
 * with the same C types and the cdecl convention, and keeps everything in process memory.
 *
 * Settings come from the text given to set_config_data (Assets/Resources/SDKConfig.txt), one
 * "key=value" per line; blank lines and lines starting with '#' are skipped:
 *   init=success|fail                 init_sdk fails with "fail" (default: success)
 *   version=1.0.0                     game version reported by get_game_version
 *   status=unknown|normal|limited|overdue
 *   notice=..., download_url=..., update_url=...
 *   languages=en,zh_CN                languages get_all_langs lists and select_lang accepts
 *   group=id,name,status,ip,port,recommended    one line per server group (id > 0;
 *                                               status close|normal|busy|full)
 *   product=id,name,describe,currency,amount,amount_usd,coin    one line per product
 *   local_pay=fortumo,molpoints       pay channels check_isEnable_localPay reports as enabled
 *
 * Each callback is called before the function returns, with a result code worked out from the
 * input: 0 is OK (check_version answers 1, "check version succeed"); failures are the negative
 * AONE_ERR_* codes below. Callback data, when there is any, is a NULL-ended array of pointers to
 * key/value pairs that stays valid only during the callback. Arrays returned by get_* stay valid
 * until the next call of the same function or the next set_config_data.
 *
 * Accounts, roles, the selected role and group and notifications live in memory only. pay always
 * answers AONE_ERR_UNPAID.
 */
#define _POSIX_C_SOURCE 200809L

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum
{
	AONE_OK = 0,
	AONE_CHECK_VERSION_SUCCEED = 1,
	AONE_ERR_NOT_INITIALISED = -1,
	AONE_ERR_BAD_ARGUMENT = -2,
	AONE_ERR_ACCOUNT_EXISTS = -3,
	AONE_ERR_NO_ACCOUNT = -4,
	AONE_ERR_WRONG_PASSWORD = -5,
	AONE_ERR_NOT_LOGGED_IN = -6,
	AONE_ERR_NOT_BOUND = -7,
	AONE_ERR_NO_GROUP = -8,
	AONE_ERR_NO_ROLE = -9,
	AONE_ERR_NAME_TAKEN = -10,
	AONE_ERR_NO_PRODUCT = -11,
	AONE_ERR_UNPAID = -12,
	AONE_ERR_INIT_FAILED = -13,
	AONE_ERR_BOUND_ELSEWHERE = -14
};

typedef void (*aone_callback)(int ret_code, void *data);

/* The structs below are laid out as the C# structs of the same meaning marshal them
 * (KVPair, GameVersion, GameGroup, GameRole, GameProduct). */
typedef struct
{
	char *key;
	char *value;
} kv_pair;

typedef struct
{
	unsigned char major_version;
	unsigned char minor_version;
	unsigned char revision_version;
	int status;
	char *notice;
	char *download_url;
	char *update_url;
} game_version;

typedef struct
{
	unsigned int id;
	char *name;
	int status;
	char *server_ip;
	unsigned short server_port;
	unsigned char is_recommend;
	unsigned char is_initialed;
} game_group;

typedef struct
{
	unsigned int id;
	char *name;
	unsigned int type;
	unsigned int level;
	unsigned int vip;
	char *create_time;
	char *last_login_time;
	unsigned int owner_group_id;
	unsigned int last_group_id;
	kv_pair **features;
} game_role;

typedef struct
{
	char *id;
	char *name;
	char *describe;
	char *currency;
	double amount;
	double amount_usd;
	unsigned int coin;
} game_product;

/* A growable array of pointers that always ends with a NULL entry. */
typedef struct
{
	void **items;
	size_t count;
	size_t capacity;
} ptr_list;

typedef struct
{
	unsigned int id;
	char *name;
	char *password; /* NULL: an account that signs in only through the device or a provider */
} account;

typedef struct
{
	char *auth;
	account *owner;
} binding;

typedef struct
{
	game_role role;
	account *owner;
	ptr_list features;
} role_entry;

typedef struct
{
	int id;
	ptr_list info;
} notify_entry;

enum { VERSION_UNKNOWN = 0, VERSION_NORMAL = 1, VERSION_LIMITED = 2, VERSION_OVERDUE = 3 };
enum { GROUP_UNKNOWN = 0, GROUP_CLOSE = 1, GROUP_NORMAL = 2, GROUP_BUSY = 3, GROUP_FULL = 4 };

static struct
{
	int loaded;
	int init_fails;
	game_version version;
	ptr_list groups;    /* game_group* */
	ptr_list products;  /* game_product* */
	ptr_list languages; /* char* */
	ptr_list local_pay; /* char* */
} config;

static int initialised;
static char *oauth_type;
static char *pay_channel;
static char *share_sdk;

static ptr_list accounts;  /* account* */
static ptr_list bindings;  /* binding* */
static ptr_list roles;     /* role_entry* */
static ptr_list role_view; /* game_role* of the signed-in account, for get_all_roles */
static ptr_list notifies;  /* notify_entry* */

static account *device_account;
static account *current_user;
static unsigned int current_token;
static role_entry *selected_role;
static game_group *selected_group;

static unsigned int next_account_id = 10001;
static unsigned int next_role_id = 1001;
static unsigned int login_serial;
static unsigned int share_serial;

static void *xmalloc(size_t size)
{
	void *p = calloc(1, size);
	if (p == NULL)
	{
		fputs("aonesdk: out of memory\n", stderr);
		abort();
	}
	return p;
}

static char *xstrdup(const char *text)
{
	size_t length = strlen(text != NULL ? text : "");
	char *copy = xmalloc(length + 1);
	memcpy(copy, text != NULL ? text : "", length);
	return copy;
}

static void replace_string(char **target, const char *text)
{
	free(*target);
	*target = text != NULL ? xstrdup(text) : NULL;
}

static int is_empty(const char *text)
{
	return text == NULL || text[0] == '\0';
}

static void list_push(ptr_list *list, void *item)
{
	if (list->count + 2 > list->capacity)
	{
		size_t capacity = list->capacity < 8 ? 8 : list->capacity * 2;
		void **items = realloc(list->items, capacity * sizeof(void *));
		if (items == NULL)
		{
			fputs("aonesdk: out of memory\n", stderr);
			abort();
		}
		list->items = items;
		list->capacity = capacity;
	}
	list->items[list->count++] = item;
	list->items[list->count] = NULL;
}

static void list_remove_at(ptr_list *list, size_t index)
{
	memmove(&list->items[index], &list->items[index + 1], (list->count - index) * sizeof(void *));
	list->count--;
}

/* The list's NULL-ended items; an empty list still yields a valid array holding only NULL. */
static void **list_items(ptr_list *list)
{
	if (list->items == NULL)
	{
		list_push(list, NULL);
		list->count = 0;
	}
	return list->items;
}

static void list_free(ptr_list *list, void (*free_item)(void *))
{
	size_t i;
	for (i = 0; i < list->count; i++)
	{
		free_item(list->items[i]);
	}
	free(list->items);
	list->items = NULL;
	list->count = 0;
	list->capacity = 0;
}

static void free_kv(void *item)
{
	kv_pair *pair = item;
	free(pair->key);
	free(pair->value);
	free(pair);
}

static void kv_set(ptr_list *pairs, const char *key, const char *value)
{
	size_t i;
	kv_pair *pair;
	for (i = 0; i < pairs->count; i++)
	{
		pair = pairs->items[i];
		if (strcmp(pair->key, key) == 0)
		{
			replace_string(&pair->value, value);
			return;
		}
	}
	pair = xmalloc(sizeof(kv_pair));
	pair->key = xstrdup(key);
	pair->value = xstrdup(value);
	list_push(pairs, pair);
}

static const char *kv_get(const ptr_list *pairs, const char *key)
{
	size_t i;
	for (i = 0; i < pairs->count; i++)
	{
		const kv_pair *pair = pairs->items[i];
		if (strcmp(pair->key, key) == 0)
		{
			return pair->value;
		}
	}
	return NULL;
}

static void kv_set_uint(ptr_list *pairs, const char *key, unsigned int value)
{
	char text[16];
	snprintf(text, sizeof(text), "%u", value);
	kv_set(pairs, key, text);
}

static char *trim(char *text)
{
	char *end;
	while (*text == ' ' || *text == '\t')
	{
		text++;
	}
	end = text + strlen(text);
	while (end > text && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r'))
	{
		*--end = '\0';
	}
	return text;
}

/* Calls handle(key, value) for each "key=value" line of text, keys and values trimmed. */
static void for_each_setting(const char *text, void (*handle)(const char *key, char *value, void *context), void *context)
{
	char *copy;
	char *line;
	if (text == NULL)
	{
		return;
	}
	copy = xstrdup(text);
	line = copy;
	while (line != NULL)
	{
		char *next = strchr(line, '\n');
		char *equals;
		if (next != NULL)
		{
			*next++ = '\0';
		}
		line = trim(line);
		equals = strchr(line, '=');
		if (line[0] != '#' && equals != NULL)
		{
			*equals = '\0';
			handle(trim(line), trim(equals + 1), context);
		}
		line = next;
	}
	free(copy);
}

static void add_pair(const char *key, char *value, void *context)
{
	kv_set(context, key, value);
}

/* Splits text in place at each separator into at most max trimmed fields; returns the count. */
static int split_fields(char *text, char separator, char **fields, int max)
{
	int count = 0;
	while (count < max)
	{
		char *next = strchr(text, separator);
		if (next != NULL)
		{
			*next++ = '\0';
		}
		fields[count++] = trim(text);
		if (next == NULL)
		{
			break;
		}
		text = next;
	}
	return count;
}

static void push_names(ptr_list *list, char *value)
{
	char *fields[32];
	int count = split_fields(value, ',', fields, 32);
	int i;
	for (i = 0; i < count; i++)
	{
		if (!is_empty(fields[i]))
		{
			list_push(list, xstrdup(fields[i]));
		}
	}
}

static int contains_name(const ptr_list *list, const char *name)
{
	size_t i;
	for (i = 0; name != NULL && i < list->count; i++)
	{
		if (strcmp(list->items[i], name) == 0)
		{
			return 1;
		}
	}
	return 0;
}

static int parse_version_status(const char *text)
{
	if (strcmp(text, "normal") == 0)
	{
		return VERSION_NORMAL;
	}
	if (strcmp(text, "limited") == 0)
	{
		return VERSION_LIMITED;
	}
	if (strcmp(text, "overdue") == 0)
	{
		return VERSION_OVERDUE;
	}
	return VERSION_UNKNOWN;
}

static int parse_group_status(const char *text)
{
	if (strcmp(text, "close") == 0)
	{
		return GROUP_CLOSE;
	}
	if (strcmp(text, "normal") == 0)
	{
		return GROUP_NORMAL;
	}
	if (strcmp(text, "busy") == 0)
	{
		return GROUP_BUSY;
	}
	if (strcmp(text, "full") == 0)
	{
		return GROUP_FULL;
	}
	return GROUP_UNKNOWN;
}

static void add_group(char *value)
{
	char *fields[6];
	game_group *group;
	unsigned long id;
	unsigned long port;
	if (split_fields(value, ',', fields, 6) != 6)
	{
		fputs("aonesdk: group needs id,name,status,ip,port,recommended\n", stderr);
		return;
	}
	id = strtoul(fields[0], NULL, 10);
	port = strtoul(fields[4], NULL, 10);
	if (id == 0 || id > 0xFFFFFFFFul || port == 0 || port > 65535)
	{
		fprintf(stderr, "aonesdk: bad group id or port: %s\n", fields[0]);
		return;
	}
	group = xmalloc(sizeof(game_group));
	group->id = (unsigned int)id;
	group->name = xstrdup(fields[1]);
	group->status = parse_group_status(fields[2]);
	group->server_ip = xstrdup(fields[3]);
	group->server_port = (unsigned short)port;
	group->is_recommend = (unsigned char)(atoi(fields[5]) != 0);
	group->is_initialed = 1;
	list_push(&config.groups, group);
}

static void add_product(char *value)
{
	char *fields[7];
	game_product *product;
	if (split_fields(value, ',', fields, 7) != 7 || is_empty(fields[0]))
	{
		fputs("aonesdk: product needs id,name,describe,currency,amount,amount_usd,coin\n", stderr);
		return;
	}
	product = xmalloc(sizeof(game_product));
	product->id = xstrdup(fields[0]);
	product->name = xstrdup(fields[1]);
	product->describe = xstrdup(fields[2]);
	product->currency = xstrdup(fields[3]);
	product->amount = strtod(fields[4], NULL);
	product->amount_usd = strtod(fields[5], NULL);
	product->coin = (unsigned int)strtoul(fields[6], NULL, 10);
	list_push(&config.products, product);
}

static void apply_setting(const char *key, char *value, void *context)
{
	(void)context;
	if (strcmp(key, "init") == 0)
	{
		config.init_fails = strcmp(value, "fail") == 0;
	}
	else if (strcmp(key, "version") == 0)
	{
		unsigned int major = 0;
		unsigned int minor = 0;
		unsigned int revision = 0;
		if (sscanf(value, "%u.%u.%u", &major, &minor, &revision) != 3 || major > 255 || minor > 255 || revision > 255)
		{
			fprintf(stderr, "aonesdk: bad version: %s\n", value);
			return;
		}
		config.version.major_version = (unsigned char)major;
		config.version.minor_version = (unsigned char)minor;
		config.version.revision_version = (unsigned char)revision;
	}
	else if (strcmp(key, "status") == 0)
	{
		config.version.status = parse_version_status(value);
	}
	else if (strcmp(key, "notice") == 0)
	{
		replace_string(&config.version.notice, value);
	}
	else if (strcmp(key, "download_url") == 0)
	{
		replace_string(&config.version.download_url, value);
	}
	else if (strcmp(key, "update_url") == 0)
	{
		replace_string(&config.version.update_url, value);
	}
	else if (strcmp(key, "languages") == 0)
	{
		push_names(&config.languages, value);
	}
	else if (strcmp(key, "group") == 0)
	{
		add_group(value);
	}
	else if (strcmp(key, "product") == 0)
	{
		add_product(value);
	}
	else if (strcmp(key, "local_pay") == 0)
	{
		push_names(&config.local_pay, value);
	}
}

static void free_group(void *item)
{
	game_group *group = item;
	free(group->name);
	free(group->server_ip);
	free(group);
}

static void free_product(void *item)
{
	game_product *product = item;
	free(product->id);
	free(product->name);
	free(product->describe);
	free(product->currency);
	free(product);
}

static void clear_config(void)
{
	free(config.version.notice);
	free(config.version.download_url);
	free(config.version.update_url);
	list_free(&config.groups, free_group);
	list_free(&config.products, free_product);
	list_free(&config.languages, free);
	list_free(&config.local_pay, free);
	memset(&config, 0, sizeof(config));
	selected_group = NULL;
}

static game_group *find_group(unsigned int id)
{
	size_t i;
	for (i = 0; i < config.groups.count; i++)
	{
		game_group *group = config.groups.items[i];
		if (group->id == id)
		{
			return group;
		}
	}
	return NULL;
}

static game_product *find_product(const char *id)
{
	size_t i;
	for (i = 0; id != NULL && i < config.products.count; i++)
	{
		game_product *product = config.products.items[i];
		if (strcmp(product->id, id) == 0)
		{
			return product;
		}
	}
	return NULL;
}

static account *find_account(const char *name)
{
	size_t i;
	for (i = 0; i < accounts.count; i++)
	{
		account *entry = accounts.items[i];
		if (strcmp(entry->name, name) == 0)
		{
			return entry;
		}
	}
	return NULL;
}

static account *add_account(const char *name, const char *password)
{
	account *entry = xmalloc(sizeof(account));
	entry->id = next_account_id++;
	entry->name = xstrdup(name);
	entry->password = password != NULL ? xstrdup(password) : NULL;
	list_push(&accounts, entry);
	return entry;
}

static binding *find_binding(const char *auth)
{
	size_t i;
	for (i = 0; auth != NULL && i < bindings.count; i++)
	{
		binding *entry = bindings.items[i];
		if (strcmp(entry->auth, auth) == 0)
		{
			return entry;
		}
	}
	return NULL;
}

static void now_text(char *text, size_t size)
{
	time_t now = time(NULL);
	struct tm parts;
	gmtime_r(&now, &parts);
	strftime(text, size, "%Y-%m-%d %H:%M:%S", &parts);
}

static void sign_in(account *user)
{
	current_user = user;
	login_serial++;
	current_token = ((unsigned int)time(NULL) ^ (user->id * 2654435761u) ^ (login_serial * 40503u)) | 1u;
	selected_role = NULL;
	selected_group = NULL;
}

static void sign_out(void)
{
	current_user = NULL;
	current_token = 0;
	selected_role = NULL;
	selected_group = NULL;
}

static void answer(aone_callback func, int code, ptr_list *params)
{
	if (func != NULL)
	{
		func(code, params != NULL ? (void *)list_items(params) : NULL);
	}
}

/* Answers a sign-in with the account and the way it signed in. */
static void answer_sign_in(aone_callback func, int code, const char *auth)
{
	ptr_list params = { NULL, 0, 0 };
	if (code == AONE_OK)
	{
		kv_set(&params, "account", current_user->name);
		kv_set_uint(&params, "user_id", current_user->id);
		kv_set(&params, "auth", auth);
	}
	answer(func, code, code == AONE_OK ? &params : NULL);
	list_free(&params, free_kv);
}

void set_config_data(const char *data)
{
	clear_config();
	for_each_setting(data, apply_setting, NULL);
	config.loaded = data != NULL;
}

int init_sdk(aone_callback func)
{
	int code = AONE_OK;
	if (!config.loaded || config.init_fails)
	{
		code = AONE_ERR_INIT_FAILED;
	}
	initialised = code == AONE_OK;
	answer(func, code, NULL);
	return code;
}

char **get_all_langs(void)
{
	return (char **)list_items(&config.languages);
}

int select_lang(const char *lang)
{
	if (!contains_name(&config.languages, lang))
	{
		return AONE_ERR_BAD_ARGUMENT;
	}
	return AONE_OK;
}

void check_version(unsigned char majorVersion, unsigned char minorVersion, unsigned char revisionVersion, aone_callback func)
{
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	answer(func, AONE_CHECK_VERSION_SUCCEED, NULL);
}

game_version *get_game_version(void)
{
	return config.loaded ? &config.version : NULL;
}

void set_oAuth_type(const char *oauth)
{
	replace_string(&oauth_type, is_empty(oauth) ? NULL : oauth);
}

/* Signs in through the provider named by set_oAuth_type; the first sign-in through a provider
 * creates the account that the provider is bound to. */
void login(aone_callback func)
{
	binding *bound;
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	if (oauth_type == NULL)
	{
		answer(func, AONE_ERR_BAD_ARGUMENT, NULL);
		return;
	}
	bound = find_binding(oauth_type);
	if (bound == NULL)
	{
		char name[64];
		bound = xmalloc(sizeof(binding));
		bound->auth = xstrdup(oauth_type);
		snprintf(name, sizeof(name), "%s-%u", oauth_type, next_account_id);
		bound->owner = add_account(name, NULL);
		list_push(&bindings, bound);
	}
	sign_in(bound->owner);
	answer_sign_in(func, AONE_OK, oauth_type);
}

/* Signs in the account bound to the provider named by set_oAuth_type. */
void OAuthLoginAsync(aone_callback func)
{
	binding *bound;
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	bound = find_binding(oauth_type);
	if (bound == NULL)
	{
		answer(func, AONE_ERR_NOT_BOUND, NULL);
		return;
	}
	sign_in(bound->owner);
	answer_sign_in(func, AONE_OK, oauth_type);
}

/* Binds the signed-in account to the provider named by set_oAuth_type. */
void OAuthBindAsync(aone_callback func)
{
	binding *bound;
	int code = AONE_OK;
	if (!initialised)
	{
		code = AONE_ERR_NOT_INITIALISED;
	}
	else if (current_user == NULL)
	{
		code = AONE_ERR_NOT_LOGGED_IN;
	}
	else if (oauth_type == NULL)
	{
		code = AONE_ERR_BAD_ARGUMENT;
	}
	else if ((bound = find_binding(oauth_type)) != NULL)
	{
		code = bound->owner == current_user ? AONE_OK : AONE_ERR_BOUND_ELSEWHERE;
	}
	else
	{
		bound = xmalloc(sizeof(binding));
		bound->auth = xstrdup(oauth_type);
		bound->owner = current_user;
		list_push(&bindings, bound);
	}
	answer_sign_in(func, code, oauth_type);
}

/* Signs in this device's own account, creating it on first use. */
int QuickLogin(void)
{
	if (!initialised)
	{
		return AONE_ERR_NOT_INITIALISED;
	}
	if (device_account == NULL)
	{
		char name[32];
		snprintf(name, sizeof(name), "device-%u", next_account_id);
		device_account = add_account(name, NULL);
	}
	sign_in(device_account);
	return AONE_OK;
}

int QuickLoginAsync(aone_callback func)
{
	int code = QuickLogin();
	answer_sign_in(func, code, "device");
	return code;
}

int CalvotorRegister(const char *account_name, const char *password)
{
	if (!initialised)
	{
		return AONE_ERR_NOT_INITIALISED;
	}
	if (is_empty(account_name) || is_empty(password))
	{
		return AONE_ERR_BAD_ARGUMENT;
	}
	if (find_account(account_name) != NULL)
	{
		return AONE_ERR_ACCOUNT_EXISTS;
	}
	add_account(account_name, password);
	return AONE_OK;
}

int CalvotorLogin(const char *account_name, const char *password)
{
	account *entry;
	if (!initialised)
	{
		return AONE_ERR_NOT_INITIALISED;
	}
	if (is_empty(account_name) || password == NULL)
	{
		return AONE_ERR_BAD_ARGUMENT;
	}
	entry = find_account(account_name);
	if (entry == NULL)
	{
		return AONE_ERR_NO_ACCOUNT;
	}
	if (entry->password == NULL || strcmp(entry->password, password) != 0)
	{
		return AONE_ERR_WRONG_PASSWORD;
	}
	sign_in(entry);
	return AONE_OK;
}

int CalvotorLoginAsync(const char *account_name, const char *password, aone_callback func)
{
	int code = CalvotorLogin(account_name, password);
	answer_sign_in(func, code, "calvotor");
	return code;
}

unsigned int user_id(void)
{
	return current_user != NULL ? current_user->id : 0;
}

unsigned int user_token(void)
{
	return current_user != NULL ? current_token : 0;
}

game_group **get_all_groups(void)
{
	return (game_group **)list_items(&config.groups);
}

game_role **get_all_roles(void)
{
	size_t i;
	role_view.count = 0;
	if (role_view.items != NULL)
	{
		role_view.items[0] = NULL;
	}
	for (i = 0; current_user != NULL && i < roles.count; i++)
	{
		role_entry *entry = roles.items[i];
		if (entry->owner == current_user)
		{
			list_push(&role_view, &entry->role);
		}
	}
	return (game_role **)list_items(&role_view);
}

static int role_name_taken(const char *name)
{
	size_t i;
	for (i = 0; i < roles.count; i++)
	{
		role_entry *entry = roles.items[i];
		if (strcmp(entry->role.name, name) == 0)
		{
			return 1;
		}
	}
	return 0;
}

void create_role(const char *name, unsigned int type, const char *features, unsigned int owner_groupid, aone_callback func)
{
	role_entry *entry;
	char now[32];
	ptr_list params = { NULL, 0, 0 };
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	if (current_user == NULL)
	{
		answer(func, AONE_ERR_NOT_LOGGED_IN, NULL);
		return;
	}
	if (is_empty(name))
	{
		answer(func, AONE_ERR_BAD_ARGUMENT, NULL);
		return;
	}
	if (find_group(owner_groupid) == NULL)
	{
		answer(func, AONE_ERR_NO_GROUP, NULL);
		return;
	}
	if (role_name_taken(name))
	{
		answer(func, AONE_ERR_NAME_TAKEN, NULL);
		return;
	}
	now_text(now, sizeof(now));
	entry = xmalloc(sizeof(role_entry));
	entry->owner = current_user;
	for_each_setting(features, add_pair, &entry->features);
	entry->role.id = next_role_id++;
	entry->role.name = xstrdup(name);
	entry->role.type = type;
	entry->role.level = 1;
	entry->role.vip = 0;
	entry->role.create_time = xstrdup(now);
	entry->role.last_login_time = xstrdup(now);
	entry->role.owner_group_id = owner_groupid;
	entry->role.last_group_id = owner_groupid;
	entry->role.features = (kv_pair **)list_items(&entry->features);
	list_push(&roles, entry);
	kv_set_uint(&params, "role_id", entry->role.id);
	answer(func, AONE_OK, &params);
	list_free(&params, free_kv);
}

void select_role_and_group(unsigned int role_id, unsigned int group_id, aone_callback func)
{
	role_entry *found = NULL;
	game_group *group;
	size_t i;
	char now[32];
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	if (current_user == NULL)
	{
		answer(func, AONE_ERR_NOT_LOGGED_IN, NULL);
		return;
	}
	for (i = 0; i < roles.count; i++)
	{
		role_entry *entry = roles.items[i];
		if (entry->role.id == role_id && entry->owner == current_user)
		{
			found = entry;
		}
	}
	if (found == NULL)
	{
		answer(func, AONE_ERR_NO_ROLE, NULL);
		return;
	}
	group = find_group(group_id);
	if (group == NULL)
	{
		answer(func, AONE_ERR_NO_GROUP, NULL);
		return;
	}
	now_text(now, sizeof(now));
	replace_string(&found->role.last_login_time, now);
	found->role.last_group_id = group_id;
	selected_role = found;
	selected_group = group;
	answer(func, AONE_OK, NULL);
}

game_role *get_selected_role(void)
{
	return selected_role != NULL ? &selected_role->role : NULL;
}

game_group *get_selected_group(void)
{
	return selected_group;
}

void check_isEnable_localPay(aone_callback func)
{
	ptr_list params = { NULL, 0, 0 };
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	kv_set(&params, "channel", pay_channel != NULL ? pay_channel : "");
	kv_set(&params, "enable", contains_name(&config.local_pay, pay_channel) ? "1" : "0");
	answer(func, AONE_OK, &params);
	list_free(&params, free_kv);
}

game_product **get_all_products(void)
{
	return (game_product **)list_items(&config.products);
}

void set_pay_channel(const char *payChannel)
{
	replace_string(&pay_channel, is_empty(payChannel) ? NULL : payChannel);
}

void pay(const char *product_id, const char *cp_ext, aone_callback func)
{
	game_product *product;
	ptr_list params = { NULL, 0, 0 };
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	if (current_user == NULL)
	{
		answer(func, AONE_ERR_NOT_LOGGED_IN, NULL);
		return;
	}
	product = find_product(product_id);
	if (product == NULL)
	{
		answer(func, AONE_ERR_NO_PRODUCT, NULL);
		return;
	}
	kv_set(&params, "product_id", product->id);
	kv_set(&params, "cp_ext", cp_ext != NULL ? cp_ext : "");
	answer(func, AONE_ERR_UNPAID, &params);
	list_free(&params, free_kv);
}

void logout(aone_callback func)
{
	if (current_user == NULL)
	{
		answer(func, AONE_ERR_NOT_LOGGED_IN, NULL);
		return;
	}
	sign_out();
	answer(func, AONE_OK, NULL);
}

void exit_game(void)
{
	sign_out();
}

/* The stand-in shows no exit dialog of its own, so the game shows its own. */
int has_exit_ui(void)
{
	return 0;
}

void set_alias(const char *new_alias, aone_callback func)
{
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	if (is_empty(new_alias))
	{
		answer(func, AONE_ERR_BAD_ARGUMENT, NULL);
		return;
	}
	answer(func, AONE_OK, NULL);
}

/* Analytics go nowhere: the stand-in keeps no record of them. */
void set_analytics_sdk(const char *sdkName)
{
}

void log_event(const char *eventId)
{
}

void log_event_with_params(const char *eventId, const char *info)
{
}

void log_page_start(const char *pageName)
{
}

void log_page_end(const char *pageName)
{
}

void set_share_sdk(const char *sdkName)
{
	replace_string(&share_sdk, is_empty(sdkName) ? NULL : sdkName);
}

void share(const char *info, aone_callback func)
{
	ptr_list params = { NULL, 0, 0 };
	if (!initialised)
	{
		answer(func, AONE_ERR_NOT_INITIALISED, NULL);
		return;
	}
	if (share_sdk == NULL || is_empty(info))
	{
		answer(func, AONE_ERR_BAD_ARGUMENT, NULL);
		return;
	}
	kv_set(&params, "sdk", share_sdk);
	kv_set_uint(&params, "share_id", ++share_serial);
	answer(func, AONE_OK, &params);
	list_free(&params, free_kv);
}

static void free_notify(void *item)
{
	notify_entry *entry = item;
	list_free(&entry->info, free_kv);
	free(entry);
}

void clear_notify(int notifyId)
{
	size_t i;
	for (i = 0; i < notifies.count; i++)
	{
		notify_entry *entry = notifies.items[i];
		if (entry->id == notifyId)
		{
			free_notify(entry);
			list_remove_at(&notifies, i);
			return;
		}
	}
}

/* Keeps a notification given as "key=value" lines; its "id" line names it, and a new
 * notification with the same id replaces the old one. */
void add_notify(const char *info)
{
	notify_entry *entry = xmalloc(sizeof(notify_entry));
	const char *id;
	for_each_setting(info, add_pair, &entry->info);
	id = kv_get(&entry->info, "id");
	if (is_empty(id))
	{
		free_notify(entry);
		return;
	}
	entry->id = atoi(id);
	clear_notify(entry->id);
	list_push(&notifies, entry);
}

void clear_all_notify(void)
{
	list_free(&notifies, free_notify);
}
