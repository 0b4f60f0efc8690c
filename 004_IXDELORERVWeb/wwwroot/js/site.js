// Small helpers of the site's pages: JSON posts with the antiforgery token, and error display.
var erv = {
    token: function () {
        return document.getElementById('xsrf-token').value;
    },

    // Posts a JSON body; resolves with the parsed reply, rejects with the error text.
    post: function (url, body) {
        return fetch(url, {
            method: 'POST',
            headers: {
                'Content-Type': 'application/json',
                'X-Requested-With': 'XMLHttpRequest',
                'X-XSRF-TOKEN': erv.token()
            },
            body: JSON.stringify(body)
        }).then(function (response) {
            return response.text().then(function (text) {
                if (response.ok) {
                    return text ? JSON.parse(text) : null;
                }
                throw new Error(erv.errorText(text));
            });
        });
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
