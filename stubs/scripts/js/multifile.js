/* Stand-in for the multiple file upload script: each chosen file keeps a file input of its own, an
   empty input is offered for the next one, and the chosen files are listed with a remove link. */
function MultiFile(list) {
    this.addElement = function (input) {
        var self = this;
        input.onchange = function () {
            var next = document.createElement('input');
            next.type = 'file';
            next.name = input.name;
            input.parentNode.insertBefore(next, input);
            self.addElement(next);
            input.style.display = 'none';
            var row = document.createElement('div');
            row.appendChild(document.createTextNode(input.value.replace(/^.*[\\\/]/, '') + ' '));
            var remove = document.createElement('a');
            remove.href = 'javascript:void(0);';
            remove.appendChild(document.createTextNode('remove'));
            remove.onclick = function () {
                input.parentNode.removeChild(input);
                list.removeChild(row);
            };
            row.appendChild(remove);
            list.appendChild(row);
        };
    };
}
