// Roles and Tenants pages: a partial opened in <dialog id="modal">, and forms saved as JSON to the
// application services' HTTP API (data-url, data-method).
erv.openDialog = function (url) {
    erv.send(url).then(function (html) {
        var dialog = document.getElementById('modal');
        dialog.innerHTML = html;
        dialog.showModal();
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
    erv.send(form.dataset.url, form.dataset.method || 'POST', erv.formBody(form)).then(function () {
        location.reload();
    }).catch(function (error) {
        form.querySelector('.field-error').textContent = error.message;
    });
    return false;
};
