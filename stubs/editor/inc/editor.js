// Stand-in for the rich text editor's client script that RichTextEditor renders a page for: an
// editable iframe in design mode, with only the functions the page calls on load and on submit,
// and FormatText for the toolbar's formatting buttons. The mode tabs and the colour, table and
// insert buttons are not covered.
var fsEditor_text = "";

function fsEditor_doc() {
    return document.getElementById("fsEditor_Composition").contentWindow.document;
}

// Keeps the starting text until fsEditor_Init writes it into the iframe.
function fsEditor_putText(value) {
    fsEditor_text = value;
}

// Makes the iframe editable; with autoParse the enclosing form's submit copies the HTML into the
// hidden field (ParseContent, written by the control).
function fsEditor_Init(autoParse) {
    var doc = fsEditor_doc();
    doc.open();
    doc.write("<html><body>" + fsEditor_text + "</body></html>");
    doc.close();
    doc.designMode = "on";
    var form = document.getElementById("fsEditor_edit");
    while (form && form.tagName != "FORM") form = form.parentNode;
    if (autoParse && form) form.addEventListener("submit", function () { ParseContent(); });
}

function fsEditor_CopyData(fieldId) {
    document.getElementById(fieldId).value = fsEditor_doc().body.innerHTML;
}

function FormatText(command, value) {
    fsEditor_doc().execCommand(command, false, value);
}
