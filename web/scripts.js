// Run by the report's "Print" link (javascript:Print()).
function Print() {
    window.print();
}
