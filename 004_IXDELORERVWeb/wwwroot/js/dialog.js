// Roles and Tenants pages: a partial opened in <dialog id="modal">, and forms saved as JSON to the
// application services' HTTP API (data-url, data-method).
erv.openDialog = function (url) {
    fetch(url).then(function (response) {
        return response.text().then(function (text) {
            if (!response.ok) {
                throw new Error(erv.errorText(text));
            }
            var dialog = document.getElementById('modal');
            dialog.innerHTML = text;
            dialog.showModal();
        });
    }).catch(erv.showError);
};

// Checkboxes marked data-list gather their ticked values into an array; other checkboxes are booleans.
erv.formBody = function (form) {
    var body = {};
    Array.prototype.forEach.call(form.elements, function (field) {
        if (!field.name) {
            return;
        }
        if (field.dataset.list !== undefined) {
            body[field.name] = (body[field.name] || []).concat(field.checked ? [field.value] : []);
        } else {
            body[field.name] = field.type === 'checkbox' ? field.checked : field.value;
        }
    });
    return body;
};

// Reloads the page once saved; the error shows in the form's .field-error.
erv.saveForm = function (form) {
    fetch(form.dataset.url, {
        method: form.dataset.method || 'POST',
        headers: {
            'Content-Type': 'application/json',
            'X-Requested-With': 'XMLHttpRequest',
            'X-XSRF-TOKEN': erv.token()
        },
        body: JSON.stringify(erv.formBody(form))
    }).then(function (response) {
        return response.text().then(function (text) {
            if (!response.ok) {
                throw new Error(erv.errorText(text));
            }
            location.reload();
        });
    }).catch(function (error) {
        form.querySelector('.field-error').textContent = error.message;
    });
    return false;
};
