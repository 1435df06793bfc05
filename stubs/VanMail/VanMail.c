/* Stand-in for VanMail.dll, the native mail library that FeedBackToCBS calls: it sends one mail
 * over SMTP, with the files of a folder attached, through libcurl; attachments last until
 * RemoveAllAffix. Mono finds it as libVanMail.so for "VanMail.dll". Strings arrive as BSTR (UTF-16). */
#include <curl/curl.h>
#include <dirent.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define MAX_AFFIX 64

static char *server, *user, *password, *from, *to, *subject, *content;
static int port;
static char *affix[MAX_AFFIX];
static int affixCount;

/* Copies a BSTR into a new UTF-8 string, freeing the old one in *target. */
static void set_text(char **target, const unsigned short *text)
{
    size_t length = 0;
    while (text && text[length])
        length++;
    char *in = (char *)text, *result = calloc(length * 3 + 1, 1), *out = result;
    size_t inLeft = length * 2, outLeft = length * 3;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, &in, &inLeft, &out, &outLeft);
    iconv_close(cd);
    free(*target);
    *target = result;
}

/* A handle that logs in to the server that Login named. */
static CURL *open_session(void)
{
    char url[512];
    CURL *curl = curl_easy_init();
    snprintf(url, sizeof url, "smtp://%s:%d", server ? server : "", port);
    curl_easy_setopt(curl, CURLOPT_URL, url);
    curl_easy_setopt(curl, CURLOPT_USERNAME, user);
    curl_easy_setopt(curl, CURLOPT_PASSWORD, password);
    curl_easy_setopt(curl, CURLOPT_CONNECTTIMEOUT, 15L);
    return curl;
}

int Login(const unsigned short *mailServer, const unsigned short *userName,
          const unsigned short *pass, int nPort)
{
    set_text(&server, mailServer);
    set_text(&user, userName);
    set_text(&password, pass);
    port = nPort;
    CURL *curl = open_session();
    curl_easy_setopt(curl, CURLOPT_CONNECT_ONLY, 1L);
    CURLcode result = curl_easy_perform(curl);
    curl_easy_cleanup(curl);
    return result == CURLE_OK ? 0 : -1;
}

void SetAddress(const unsigned short *userMail, const unsigned short *cbsMail)
{
    set_text(&from, userMail);
    set_text(&to, cbsMail);
}

void RemoveAllAffix(void)
{
    while (affixCount > 0)
        free(affix[--affixCount]);
}

/* Attaches each file of the folder; the path may use backslashes. */
int AddAffixPath(const unsigned short *affixPath)
{
    char *folder = NULL, path[4096];
    set_text(&folder, affixPath);
    for (char *c = folder; *c; c++)
        if (*c == '\\')
            *c = '/';
    DIR *dir = opendir(folder);
    struct dirent *entry;
    struct stat info;
    while (dir && (entry = readdir(dir)) && affixCount < MAX_AFFIX) {
        snprintf(path, sizeof path, "%s/%s", folder, entry->d_name);
        if (stat(path, &info) == 0 && S_ISREG(info.st_mode))
            affix[affixCount++] = strdup(path);
    }
    free(folder);
    if (!dir)
        return 0;
    closedir(dir);
    return 1;
}

void SetMail(const unsigned short *mailSubject, const unsigned short *mailContent)
{
    set_text(&subject, mailSubject);
    set_text(&content, mailContent);
}

/* Sends the mail to the server that Login named. */
int Send(void)
{
    char line[1024];
    CURL *curl = open_session();
    struct curl_slist *headers = NULL, *recipients = curl_slist_append(NULL, to ? to : "");
    snprintf(line, sizeof line, "Subject: %s", subject ? subject : "");
    headers = curl_slist_append(headers, line);
    snprintf(line, sizeof line, "From: %s", from ? from : "");
    headers = curl_slist_append(headers, line);
    snprintf(line, sizeof line, "To: %s", to ? to : "");
    headers = curl_slist_append(headers, line);

    curl_mime *mime = curl_mime_init(curl);
    curl_mimepart *part = curl_mime_addpart(mime);
    curl_mime_data(part, content ? content : "", CURL_ZERO_TERMINATED);
    curl_mime_type(part, "text/plain; charset=utf-8");
    for (int i = 0; i < affixCount; i++) {
        part = curl_mime_addpart(mime);
        curl_mime_filedata(part, affix[i]);
        curl_mime_encoder(part, "base64");
    }

    curl_easy_setopt(curl, CURLOPT_MAIL_FROM, from);
    curl_easy_setopt(curl, CURLOPT_MAIL_RCPT, recipients);
    curl_easy_setopt(curl, CURLOPT_HTTPHEADER, headers);
    curl_easy_setopt(curl, CURLOPT_MIMEPOST, mime);
    CURLcode result = curl_easy_perform(curl);
    curl_mime_free(mime);
    curl_slist_free_all(headers);
    curl_slist_free_all(recipients);
    curl_easy_cleanup(curl);
    return result == CURLE_OK ? 0 : -1;
}
