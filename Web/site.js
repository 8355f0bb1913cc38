// Marks the clicked row of a list.
function selectRow(id) {
    var rows = document.querySelectorAll("tr.selected");
    for (var i = 0; i < rows.length; i++) rows[i].className = "";
    document.getElementById(id).className = "selected";
}
