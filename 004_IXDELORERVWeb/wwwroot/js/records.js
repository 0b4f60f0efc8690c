// The records grid: asks /Records/Search for one page with the filters and order, as DataTables would.
(function () {
    var table = document.getElementById('records');
    var filters = document.getElementById('record-filters');
    var columns = Array.prototype.map.call(table.querySelectorAll('th[data-sort]'), function (th) { return th.dataset.sort; });
    var state = { draw: 0, start: 0, length: 20, column: 0, dir: 'desc', total: 0 };

    function cell(row, text) {
        row.insertCell().textContent = text;
    }

    function load() {
        var query = new URLSearchParams(new FormData(filters));
        query.set('draw', ++state.draw);
        query.set('start', state.start);
        query.set('length', state.length);
        query.set('order[0][column]', state.column);
        query.set('order[0][dir]', state.dir);
        columns.forEach(function (name, i) { query.set('columns[' + i + '][data]', name); });

        erv.request('/Records/Search?' + query)
            .then(function (wrapped) {
                var reply = wrapped.result;
                if (reply.draw !== state.draw) return;
                var body = table.tBodies[0];
                body.innerHTML = '';
                reply.data.forEach(function (record) {
                    var row = body.insertRow();
                    cell(row, record.recordDate);
                    cell(row, record.employeeNumber);
                    cell(row, record.employeeName);
                    cell(row, record.deviceName || '');
                    cell(row, record.attendanceStatusName);
                    cell(row, record.isManual ? table.dataset.yes : table.dataset.no);
                    var link = document.createElement('a');
                    link.href = '/Records/Edit/' + record.recordId;
                    link.textContent = table.dataset.edit;
                    row.insertCell().appendChild(link);
                });
                state.total = reply.recordsFiltered;
                var info = document.getElementById('page-info');
                info.textContent = info.dataset.text
                    .replace('{0}', reply.recordsFiltered ? state.start + 1 : 0)
                    .replace('{1}', state.start + reply.data.length)
                    .replace('{2}', reply.recordsFiltered);
            })
            .catch(erv.showError);
    }

    table.querySelectorAll('th[data-sort]').forEach(function (th, i) {
        th.style.cursor = 'pointer';
        th.addEventListener('click', function () {
            state.dir = state.column === i && state.dir === 'asc' ? 'desc' : 'asc';
            state.column = i;
            state.start = 0;
            load();
        });
    });
    filters.addEventListener('submit', function (e) {
        e.preventDefault();
        state.start = 0;
        load();
    });
    document.getElementById('page-previous').addEventListener('click', function () {
        state.start = Math.max(0, state.start - state.length);
        load();
    });
    document.getElementById('page-next').addEventListener('click', function () {
        if (state.start + state.length < state.total) {
            state.start += state.length;
            load();
        }
    });
    document.querySelectorAll('[data-download]').forEach(function (button) {
        button.addEventListener('click', function () {
            button.disabled = true;
            erv.post('/Records/Download', Number(button.dataset.download))
                .then(load, erv.showError)
                .finally(function () { button.disabled = false; });
        });
    });
    load();
})();
