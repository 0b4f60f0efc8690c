// Small helpers of the site's pages: JSON posts with the antiforgery token, and error display.
var erv = {
    token: function () {
        return document.getElementById('xsrf-token').value;
    },

    // Sends a request; resolves with the reply's text, rejects with the error text. A form body
    // (FormData, URLSearchParams) goes as it is, any other body as JSON.
    send: function (url, method, body) {
        var headers = { 'X-Requested-With': 'XMLHttpRequest', 'X-XSRF-TOKEN': erv.token() };
        if (body !== undefined && !(body instanceof FormData) && !(body instanceof URLSearchParams)) {
            headers['Content-Type'] = 'application/json';
            body = JSON.stringify(body);
        }
        return fetch(url, { method: method || 'GET', headers: headers, body: body }).then(function (response) {
            return response.text().then(function (text) {
                if (!response.ok) {
                    throw new Error(erv.errorText(text));
                }
                return text;
            });
        });
    },

    // The same, with the JSON reply parsed (null when empty).
    request: function (url, method, body) {
        return erv.send(url, method, body).then(function (text) {
            return text ? JSON.parse(text) : null;
        });
    },

    post: function (url, body) {
        return erv.request(url, 'POST', body);
    },

    // The message of an error page, or of an ABP JSON error reply.
    errorText: function (text) {
        try {
            var reply = JSON.parse(text);
            if (reply.error) {
                return reply.error.details || reply.error.message;
            }
        } catch (e) {
        }
        var page = new DOMParser().parseFromString(text, 'text/html');
        var details = page.querySelector('.error-details') || page.querySelector('.error-message');
        return details ? details.textContent : text;
    },

    showError: function (error) {
        var box = document.getElementById('script-message');
        box.textContent = error.message || error;
        box.hidden = false;
    }
};
